/*
 * Each frame sets the GUITexture alpha from a 2-second cycle whose phase is the fractional part of
 * time / 2. At t = 2.5 the phase is 0.25; at t = 3.5 it is 0.75, which the 0.5 check turns into
 * 0.25.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeInOut : MonoBehaviour
{
	private static float BLINK_TIMEOUT = 2.0f;
	
	public virtual void Update () {
		fadeInOut();
	}
	
	private void fadeInOut() {
		float t = Time.time;
		float alpha = t / BLINK_TIMEOUT - Mathf.Floor(t / BLINK_TIMEOUT);
		
		if(MathUtils.realGt(alpha, 0.5f)) {
			alpha = 1 - alpha;
		}
		
		// fade in/out
		if (guiTexture) {
			Color texColor = guiTexture.color;
			texColor.a = alpha;
			guiTexture.color = texColor;
		}
	}
}
