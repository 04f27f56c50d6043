using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the objects with a TrackerCallback that are inside this object's trigger, as a tower's range.
/// </summary>
[System.Serializable]
public class ObjectsInTriggerTracker : MonoBehaviour
{
	private ArrayList objects = new ArrayList();

	public virtual void OnTriggerEnter(Collider other)
	{
		GameObject go = other.gameObject;
		TrackerCallback callback = (TrackerCallback)go.GetComponent(typeof(TrackerCallback));
		if (callback && callback.toTrack() && !objects.Contains(go))
		{
			objects.Add(go);
			callback.register(this);
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		GameObject go = other.gameObject;
		if (!objects.Contains(go)) return;
		objects.Remove(go);
		TrackerCallback callback = (TrackerCallback)go.GetComponent(typeof(TrackerCallback));
		if (callback) callback.unregister(this);
	}

	/// <summary>
	/// The objects inside that are still to track; the others are dropped.
	/// </summary>
	public virtual ArrayList getObjects()
	{
		ArrayList tracked = new ArrayList();
		foreach (GameObject go in objects.ToArray())
		{
			TrackerCallback callback = go ? (TrackerCallback)go.GetComponent(typeof(TrackerCallback)) : null;
			if (callback && callback.toTrack()) tracked.Add(go);
			else objects.Remove(go);
		}
		return tracked;
	}

	public virtual void OnCollidersDeath(GameObject go)
	{
		objects.Remove(go);
	}
}
