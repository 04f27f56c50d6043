/*
 * Averages the instantaneous frame rate over a time window of updateInterval seconds and draws it,
 * with an optional static message, in a small box at the screen's top-left corner.
 */
using UnityEngine;

[System.Serializable]
public class FPSCounter : MonoBehaviour
{
    private float accum = 0;
    private int frames = 0;
    private float timeleft;
	public float updateInterval = 0.9f;
	private int fps;
	private static string msg = "";
	
	public FPSCounter(){
		timeleft   = updateInterval;
	}

    public void Update ()
    {
        //FPS calculation
        timeleft -= Time.deltaTime;
        // Each frame adds its instantaneous rate scaled by timeScale, e.g. deltaTime 0.02 at
        // timeScale 1 adds 50, so a window of such frames averages to 50.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
       
        if( timeleft <= 0.0 )
        {
            // An empty or NaN window keeps the previously shown value instead of overwriting it.
            fps = (int)((0 == frames || float.IsNaN(accum))? fps : (accum/frames));
  
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }

    public void OnGUI() 
    { 
        GUI.Box( new Rect(0,0,60,20), "FPS: " + fps + "\n" + msg); 
    }
	
	/// <summary>
	/// Static, so any code can set the line shown under the FPS value without holding an instance.
	/// </summary>
	public static void  @out(string str) { 
        msg = str;
	}

}
