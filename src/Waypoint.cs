/*
 * Marks a vertex for Graph and gives it a sequential id the first time getId is called. The id
 * comes from a counter shared by all waypoints, and resetIdsCounter restarts that counter without
 * clearing ids already given out. In the editor, each waypoint draws a red sphere and line figures
 * chosen by the first and last characters of its object name, using point lists that are built
 * once in NUMBERS.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Waypoint : MonoBehaviour
{
    public  Waypoint(){ id = -1; }
    
    public bool isTeleport;
    
    /// <summary>
    /// Shared by every Waypoint, so ids follow the order in which getId is first called.
    /// </summary>
    private static int idCounter = 0;
    
    /// <summary>
    /// -1 means no id has been given out yet.
    /// </summary>
    private int id;
    
    private static bool gizmosInited = false;
    private static float RADIUS = 5;
    private static int NUMS = 11;
    /// <summary>
    /// Eleven slots, of which initGizmos fills only 0 to 7; the remaining slots stay null.
    /// </summary>
    private static ArrayList[] NUMBERS = new ArrayList[NUMS];
    
    public static void initGizmos()
    {
        // The static flag makes sure the point lists are built only once for all instances.
        if (false == gizmosInited)	
        {	
            // Each list is a polyline, and consecutive points are joined by lines when drawn.
            NUMBERS[0] = new ArrayList();	
            NUMBERS[0].Add( new Vector2(-RADIUS, 0));
            NUMBERS[0].Add( new Vector2(0, RADIUS));
            NUMBERS[0].Add( new Vector2(RADIUS, 0));	
            NUMBERS[0].Add( new Vector2(0, -RADIUS));
            NUMBERS[0].Add( new Vector2(-RADIUS, 0));	
            
            NUMBERS[1] = new ArrayList();	
            NUMBERS[1].Add( new Vector2(0, -RADIUS));
            NUMBERS[1].Add( new Vector2(0, RADIUS ));
            
            NUMBERS[2] = new ArrayList();	
            NUMBERS[2].Add( new Vector2(-3, -RADIUS));
            NUMBERS[2].Add( new Vector2(-3, RADIUS));	
            NUMBERS[2].Add( new Vector2(3, RADIUS));	
            NUMBERS[2].Add( new Vector2(3, -RADIUS));	
            
            NUMBERS[3] = new ArrayList();	
            NUMBERS[3].Add( new Vector2(-3, -RADIUS));
            NUMBERS[3].Add( new Vector2(-3, RADIUS));	
            NUMBERS[3].Add( new Vector2(0, RADIUS));	
            NUMBERS[3].Add( new Vector2(0, -RADIUS));	
            NUMBERS[3].Add( new Vector2(3, -RADIUS));	
            NUMBERS[3].Add( new Vector2(3, RADIUS));	
            
            NUMBERS[4] = new ArrayList();	
            NUMBERS[4].Add( new Vector2(-3, -RADIUS));
            NUMBERS[4].Add( new Vector2(-3, RADIUS));	
            NUMBERS[4].Add( new Vector2(0, -RADIUS));	
            NUMBERS[4].Add( new Vector2(3, RADIUS));	
            
            NUMBERS[5] = new ArrayList();	
            NUMBERS[5].Add( new Vector2(-3, RADIUS));
            NUMBERS[5].Add( new Vector2(0, -RADIUS));
            NUMBERS[5].Add( new Vector2(3, RADIUS));
            
            NUMBERS[6] = new ArrayList();	
            NUMBERS[6].Add( new Vector2(-3, RADIUS));
            NUMBERS[6].Add( new Vector2(0, -RADIUS));
            NUMBERS[6].Add( new Vector2(3, RADIUS));
            NUMBERS[6].Add( new Vector2(3, -RADIUS));

            NUMBERS[7] = new ArrayList();	
            NUMBERS[7].Add( new Vector2(-3, RADIUS));
            NUMBERS[7].Add( new Vector2(0, -RADIUS));
            NUMBERS[7].Add( new Vector2(3, RADIUS));
            NUMBERS[7].Add( new Vector2(3, -RADIUS));
            NUMBERS[7].Add( new Vector2(6, -RADIUS));
            NUMBERS[7].Add( new Vector2(6, RADIUS));
        
            gizmosInited = true;
        }
    }
    
    // Draws gizmos when a game object is selected
    public virtual void OnDrawGizmos()
    {
         initGizmos();
        
        // Draws gizmos on Editor
        Gizmos.color = Color.red;
        
        Gizmos.DrawSphere(transform.position, RADIUS);
        
        // The first and last characters of the name must be digits, otherwise int.Parse throws.
        // For example, the name "12" selects first 1 and last 2.
        var firstDigit = int.Parse(string.Empty + name[0]);
        var lastDigit = int.Parse(string.Empty + name[name.Length - 1]);
        
        // Digits without a point list, 8 and 9, end the drawing early, so the separator and the
        // last figure are also skipped.
        if (null == NUMBERS[firstDigit])
            return;
        
        var n = NUMBERS[firstDigit].Count;
        for (var i = 1; i < n; ++i)
        {
            var v1 = (Vector2)NUMBERS[firstDigit][i-1];
            var v2 = (Vector2)NUMBERS[firstDigit][i];
            
            // The first figure is drawn 15 units above the waypoint.
            Gizmos.DrawLine(transform.position + 3 * new Vector3(0, 5, 0) + (Vector3)v1, transform.position + 3 * new Vector3(0, 5, 0) + (Vector3)v2);
        }
        
        // A short vertical line at x 7, running from y 10 down to y 7, separates the two figures.
        Gizmos.DrawLine(transform.position + new Vector3(7, 5*2, 0), transform.position + new Vector3(7, 5*2-3, 0));
        
        if (null == NUMBERS[lastDigit])
            return;
        
        n = NUMBERS[lastDigit].Count;
        for (var i = 1; i < n; ++i)
        {
            var v1 = (Vector2)NUMBERS[lastDigit][i-1];
            var v2 = (Vector2)NUMBERS[lastDigit][i];
            
            // The last figure is drawn at offset (13, 15).
            Gizmos.DrawLine(transform.position + new Vector3(13, 5*3, 0) + (Vector3)v1, transform.position + new Vector3(13, 5*3, 0) + (Vector3)v2);
        }
        
    }
    
    public virtual int getId()
    {
        
        // Only the first call takes a value from the counter, and later calls return the same id.
        if (-1 == id)	
            id = idCounter++;	
        
        return id;
    }
    
    /// <summary>
    /// Later first calls to getId start again at 0.
    /// </summary>
    public static void resetIdsCounter(){ idCounter = 0; }    
    
}
