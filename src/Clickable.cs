/*
 * Base for clickable objects: performClick plays the optional clickedSound at the origin and then
 * calls the overridable onClick, and subclasses can replace the click hooks and set a priority.
 */
using UnityEngine;

[System.Serializable]
public class Clickable : MonoBehaviour {
	protected static int DEFAULT_PRIOR;

	public AudioClip clickedSound;	
	
	int priority;
	
	public Clickable() {
		priority = DEFAULT_PRIOR;
	}
		
	protected static int LOOT_PRIOR = 5;

	virtual public void onClick() {
	}
	
	public virtual bool clicked() {
		return false;
	}

	public virtual void unClick() {
	}

	public virtual void performClick() {
		if (null != clickedSound) AudioSource.PlayClipAtPoint(clickedSound, Vector3.zero);
		onClick();
	}

	public virtual int getPriority() {
		return priority;
	}
	
	virtual protected void setPriority(int priority) {
		this.priority = priority;
	}
}	
