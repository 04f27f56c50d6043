using UnityEngine;

/// <summary>
/// An object that ObjectsInTriggerTracker keeps while it is inside a trigger.
/// </summary>
[System.Serializable]
public abstract class TrackerCallback : MonoBehaviour
{
	public abstract void register(ObjectsInTriggerTracker tracker);

	public abstract void unregister(ObjectsInTriggerTracker tracker);

	/// <summary>
	/// False once the object should no longer be tracked, as a killed enemy.
	/// </summary>
	public abstract bool toTrack();
}
