/*
 * Builds a weighted undirected graph from inspector edges between waypoint objects, using the
 * world distance between the two ends as each edge's weight. Awake fills the adjacency matrix and
 * then runs Floyd–Warshall, so adj ends up holding all-pairs shortest distances and par holds the
 * predecessor table. Vertex indices come from each object's Waypoint id and must stay below MAX_V.
 * Callers then use getDist, findShortestPath or findWaypointsToMove, which rebuild paths through
 * par and map indices back to objects through idObj. Throughout, -1 in adj means no known path.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Graph : MonoBehaviour
{
    public Edge[] edges; // used in inspector
    
    /// <summary>
    /// Keys are vertex indices and values are the GameObjects they belong to.
    /// </summary>
    private Hashtable idObj; // passed object with in adj. It's used to output path as ArrayList of objects.
    
    /// <summary>
    /// After Awake, adj[i, j] is the shortest distance from i to j, or -1 when j cannot be reached
    /// from i.
    /// </summary>
    private float[,] adj; // adjacency matrix. It uses for floyd-warshall alg.
    
    /// <summary>
    /// par[i, j] is the vertex just before j on the best path from i, or -1 on the diagonal and for
    /// unreachable pairs.
    /// </summary>
    private int[,] par; // for shortest path reconstruction for floyd-warshall alg.
    
    /// <summary>
    /// One more than the highest vertex id seen, so the Floyd–Warshall loops only cover indices
    /// that are in use.
    /// </summary>
    private int vertsNum; // vertex number in graph. Used in floyd-warshall cycles.
    
    /// <summary>
    /// Scratch list shared by the path builders and cleared by findShortestPath before each use.
    /// </summary>
    private ArrayList path; // path from v to u in floyd-warshall.
    
    public  Graph()
    {
        idObj = new Hashtable();
        // Both matrices are always MAX_V by MAX_V, whatever the number of vertices.
        adj = MultiDimArray.FloatArray(MAX_V, MAX_V);
        par = MultiDimArray.IntArray(MAX_V, MAX_V);
        path = new ArrayList();
    }
    
    private static int MAX_V = 100;
    
    public virtual void Awake()
    {
        buildGraph();
        floydWarshall();
    }
    
    private void buildGraph()
    {
        // Every pair starts as unreachable (-1), except that each vertex is at distance 0 from
        // itself.
        for (var i = 0; i < MAX_V; ++i)	
        {
            for (var j = 0; j < MAX_V; ++j)	
                adj[i, j] = -1.0f;
            
            adj[i, i] = 0.0f;
        }
        
        var edgesNum = edges.Length;
        
        for (var i = 0; i < edgesNum; ++i)
        {
            var edge = edges[i];
            
            var u = getId(edge.u);
            var v = getId(edge.v);
            
            // Only the upper bound is checked, and the first out-of-range id stops all remaining
            // edges from being added.
            if (check(u) == false || check(v) == false)
            {
                print("Too large level for graph.");
                break;
            }
            
            idObj[u] = edge.u;
            idObj[v] = edge.v;
            
            var dist = Vector3.Distance(edge.u.transform.position, edge.v.transform.position);
            
            // Edges are stored in both directions, which makes the graph undirected.
            adj[u, v] = dist;
            adj[v, u] = dist;
            
            vertsNum = Mathf.Max(vertsNum, Mathf.Max(u, v) );
        }
        
        // Turns the highest index into a count, for example ids 0..5 give vertsNum 6.
        vertsNum += 1;
        
        // Each direct edge i–j gets i as the predecessor of j, while missing edges and the
        // diagonal get -1.
        for (var i = 0; i < MAX_V; ++i)	
        {
            for (var j = 0; j < MAX_V; ++j)	
			if (i == j || MathUtils.realEq(-1.0f, adj[i, j]))
            {
				par[i, j] = -1;
            }
            else
            {
                par[i, j] = i;	
            }
            
        }
    }
    
    private bool check(int ind) { return ind < MAX_V; }
    
    private void floydWarshall()
    {
        // k has to be the outermost loop, so that paths through vertices 0..k-1 are already final
        // when k is tried.
        for (var k = 0; k < vertsNum; ++k)	
            for (var i = 0; i < vertsNum; ++i)	
                for (var j = 0; j < vertsNum; ++j)	
                    relax(i, j, k);
    }
    
    private void relax(int i, int j, int k)
    {
        // A route through k is only possible when both halves of it exist.
        if ( MathUtils.realEq(-1.0f, adj[i, k] ) || MathUtils.realEq(-1.0f, adj[k, j]) )
	    return;
    
        // The route through k is taken when i–j has no path yet or the route is strictly shorter.
        // j's predecessor is then copied from the k–j path. For example, with edges 0–1 of length
        // 3 and 1–2 of length 4, k=1 sets adj[0,2]=7 and par[0,2]=par[1,2]=1.
        if ( MathUtils.realEq(-1.0f, adj[i, j]) || MathUtils.realLs(adj[i, k] + adj[k, j], adj[i, j]) ) 
        {	
            adj[i, j] = adj[i, k] + adj[k, j];
            par[i, j] = par[k, j];
        }
    }
    
    /// <summary>
    /// Prints the distance matrix row by row with rounded values, so unreachable pairs show as -1.
    /// </summary>
    private void printAdj()
    {
        for (var i = 0; i < vertsNum; ++i)	
        {
            var str = string.Empty;
            for (var j = 0; j < vertsNum; ++j)	
                str += Mathf.RoundToInt(adj[i, j]) + " ";
        
            print(str);
        }
        
        print("-----------------------------");
    }
    
    private void printObjs()
    {
        for (var i = 0; i < vertsNum; ++i)	
        {
            var g = (GameObject)idObj[i];
            print(i + " - " + g.name);
            
        }
    }
    
    /// <summary>
    /// Recursive path rebuild: it recurses to j's predecessor and then appends v, and the recursion
    /// ends by appending u when par is -1. For 0–1–2 it appends 0, 1, 2 in that order.
    /// </summary>
    private void findPath(int u, int v)
    {
        if (MathUtils.realEq(-1.0f, adj[u, v]))
            return;
        
        int parent = par[u, v];	
        if (-1 == parent) 
        {	
            path.Add(u);
        }
        else 
        {	
            findPath(u, parent);
            path.Add( v );
        }
    }
    
    /// <summary>
    /// Walks back from v through par[u, ·] until it reaches -1, appends u and then reverses. For
    /// 0–1–2 it appends 2, 1, 0, which reversal turns into 0, 1, 2. When u equals v the result is
    /// just [u], and when v is unreachable the path stays empty.
    /// </summary>
    private void findPathIterative(int u, int v)
    {
        if (MathUtils.realEq(-1.0f, adj[u, v]))
            return;
        
        var parent = par[u, v];
        var prev = v;
        while (-1 != parent)
        {
            path.Add(prev);
            prev = parent;
            parent = par[u, prev];
        }
        
        path.Add(u);
        
        path.Reverse();
    }
    
    public virtual float getDist(GameObject uu, GameObject vv)
    {
        var u = getId(uu);
        var v = getId(vv);
        
        // Unreachable pairs report 0, the same value as a vertex measured to itself.
        return MathUtils.realEq(-1.0f, adj[u, v]) ? 0.0f : adj[u, v];
    }
    
    /// <summary>
    /// Returns the GameObjects along the shortest path from uu to vv, both ends included, or an
    /// empty list when vv is unreachable.
    /// </summary>
    public virtual ArrayList findShortestPath(GameObject uu, GameObject vv)
    {
        var u = getId(uu);
        var v = getId(vv);
        
        ArrayList res = new ArrayList();
        
        path.Clear();
        
        findPathIterative(u, v);
        
        var sz = path.Count;
        
        for (var i = 0; i < sz; ++i)
        {
            int n = (int)path[i];
            res.Add(idObj[n]);
        }
        
        return res;
    }
    
    public static int getId(GameObject u)
    {
        // The object must carry a Waypoint component, and that component assigns its id the first
        // time it is asked.
        var thisWaypoint = (Waypoint)u.GetComponent(typeof(Waypoint));
        
        return thisWaypoint.getId();
    }
    
    public virtual ArrayList findWaypointsToMove(Edge sEdge, Edge fEdge)
    {
        // Equal edges need no movement, so the result is an empty list.
        return !sEdge.equals(fEdge) ? choosePath(sEdge, fEdge) : new ArrayList();
    }
    
    /// <summary>
    /// Tries the four pairings of a start-edge end with a finish-edge end and routes between the
    /// closest pair. Comparisons are strict, so on a tie the earlier pairing wins. With distances
    /// su–fu 10, sv–fu 6, su–fv 8 and sv–fv 4, the route runs from sv to fv.
    /// </summary>
    private ArrayList choosePath(Edge sEdge, Edge fEdge)
    {
        GameObject u = sEdge.u;
        GameObject v = fEdge.u;
        float min = getDist(u, v);
        
        GameObject uu = sEdge.v;
        GameObject vv = fEdge.u;
        float d1 = getDist(uu, vv);
        
        if (MathUtils.realLs(d1, min))
        {
            u = uu;
            v = vv;
            min = d1;
        }
        
        uu = sEdge.u;
        vv = fEdge.v;
        
        d1 = getDist(uu, vv);
        if (MathUtils.realLs(d1, min))
        {
            u = uu;
            v = vv;
            min = d1;
        }
        
        uu = sEdge.v;
        vv = fEdge.v;
        
        d1 = getDist(uu, vv);
        if (MathUtils.realLs(d1, min))
        {
            u = uu;
            v = vv;
            min = d1;
        }
        
        return findShortestPath(u, v);
    }
    
    // Draws gizmos when a game object is selected
    public virtual void OnDrawGizmosSelected()
    {
        // Draws gizmos on Editor
        Gizmos.color = Color.red;
        
        // Edges with a missing end are logged by their index instead of being drawn.
        var n = edges.Length;
        
        for (var i = 0; i < n; ++i)
        {
            if ( edges[i].u && edges[i].v )
	    {
		Gizmos.DrawLine(edges[i].u.transform.position, edges[i].v.transform.position);	
	    }
            else
            {
                Debug.Log("Null vertex in graph: #" + i);
            }
        }
        
    }
}
