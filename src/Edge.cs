/*
 * An undirected link between two waypoint objects: equals treats (u, v) and (v, u) as the same
 * edge. It counts as a teleport link only when both ends' Waypoint components have isTeleport set.
 * That result is worked out once and then cached.
 */
using UnityEngine;

public class Edge 
{
	public GameObject u;
	public GameObject v;
	private bool teleportableSet = false;
	private bool isTeleport;
	
	public Edge(GameObject u, GameObject v)
	{
		this.u = u;
		this.v = v;
		calcTeleportable();
	}
	
	public virtual bool equals(Edge other)
	{
		var ret = other.u == u && other.v == v;
		if (!ret)
		{
			ret = other.u == v && other.v == u;
		}
		return ret;
	}
	
	public virtual Edge clone()
	{
		return new Edge(u, v);
	}
	
	public virtual bool teleportable()
	{
		calcTeleportable();
		return isTeleport;
	}
	
	private void calcTeleportable()
	{
		if (!teleportableSet)
		{
			var first = (Waypoint)u.GetComponent(typeof(Waypoint));Waypoint second = (Waypoint)v.GetComponent(typeof(Waypoint));
			isTeleport = first.isTeleport && second.isTeleport;
			teleportableSet = true;
		}
	}
}
