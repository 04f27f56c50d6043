/*
 * Builds a scene of five waypoints and checks Graph.findShortestPath. From 00 to 03 via 01 the
 * legs are √200 ≈ 14.1 each, 28.3 in all, against 41.2 each via 02. So 01 wins although both
 * routes pass three waypoints. Waypoint 04 links only to itself, so no path reaches it.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class GraphTests
{
	private GameObject[] wp = new GameObject[5];

	private GameObject waypoint(int i, float x, float y)
	{
		wp[i] = new GameObject("0" + i);
		wp[i].transform.position = new Vector3(x, y, 0);
		wp[i].AddComponent<Waypoint>();
		return wp[i];
	}

	[Fact]
	public void findsTheShortestWaypointPathAndNoneBetweenUnconnectedOnes()
	{
		Engine.reset();
		Waypoint.resetIdsCounter();
		Engine.addScene("Ways", () => {
			waypoint(0, 0, 0);
			waypoint(1, 10, 10);
			waypoint(2, 10, -40);
			waypoint(3, 20, 0);
			waypoint(4, 110, 0);
			Graph graph = new GameObject("_GameControllers").AddComponent<Graph>();
			graph.edges = new Edge[] { new Edge(wp[0], wp[2]), new Edge(wp[2], wp[3]), new Edge(wp[0], wp[1]), new Edge(wp[1], wp[3]), new Edge(wp[4], wp[4]) };
		});
		Engine.start("Ways");
		Graph g = (Graph)GameObject.Find("_GameControllers").GetComponent(typeof(Graph));

		Assert.Equal(new object[] { wp[0], wp[1], wp[3] }, g.findShortestPath(wp[0], wp[3]).ToArray());
		Assert.Empty(g.findShortestPath(wp[3], wp[4]));
	}
}
