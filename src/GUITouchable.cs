/*
 * Base class for touch-driven GUITexture controls. Each frame, Update calls onEveryUpdate, then
 * stops if the global UI block applies to this control, then calls onUpdate, then stops if the
 * control is inactive. Only after that does it read a single touch. In tap mode, a touch that
 * begins on the texture plays the sound and calls onTouch. In down/up mode, the control reports
 * onTouchDown and later onTouchUp.
 */
using UnityEngine;

public class GUITouchable : MonoBehaviour
{
	private bool blockOnUIBlock = true;
	private bool sendUpDownEvents = false;
	private bool touchedDown = false;
	
	private bool isActive = true;
	
	public AudioClip touchUpSound = null;

	public virtual void onTouch(Vector3 mouse){}
	
	public virtual void onUpdate(){}
	
	public virtual void onEveryUpdate(){}
	
	public virtual void onTouchDown(){}
	
	public virtual void onTouchUp(bool onButton){}
	
	protected virtual void setBlockable(bool blockable)
	{
		blockOnUIBlock = blockable;
	}
	
	protected virtual void toSendUpDownEvents(bool toSend)
	{
		sendUpDownEvents = toSend;
	}
	
	protected virtual void setIsActive(bool isActive)
	{
		this.isActive = isActive;
	}
	
	public virtual void Update ()
	{
		onEveryUpdate();
		
		if (UIGlobals.blockUI && blockOnUIBlock)
		{
			return;
		}
		
		onUpdate();
		
		if (!isActive)
		{
			return;
		}

		TouchPhase phase = TouchPhase.Moved;
		Vector3 mouse = Vector3.zero;
		// With zero touches or several touches, phase stays Moved, so none of the branches below
		// fires.
		if (1 == Input.touchCount)
		{
			Touch touch = Input.GetTouch(0);
			phase = touch.phase;
			mouse = touch.position;
		}

		if (sendUpDownEvents)
		{
			if (TouchPhase.Began == phase && 1 == Input.touchCount && guiTexture.HitTest(mouse))
			{
					onTouchDown();
					touchedDown = true;
			}
			else if (touchedDown && (TouchPhase.Ended == phase || TouchPhase.Canceled == phase) && 1 == Input.touchCount) 
			{
				// A release off the texture still calls onTouchUp(false) and clears touchedDown,
				// but plays no sound.
				bool onButton = guiTexture.HitTest(mouse);
				if (onButton) {
					playSound();
				}
				onTouchUp(onButton);
				touchedDown = false;
			}
		} 
		else 
		{
			if (TouchPhase.Began == phase && 1 == Input.touchCount)
			{
				if (guiTexture.HitTest(mouse))
				{
					playSound();
					onTouch(mouse);
				}
			}
		}
	}
	
	private void playSound()
	{
		if (null != touchUpSound)
		{
			AudioSource.PlayClipAtPoint(touchUpSound, Vector3.zero);
		}
	}
}
