/*
 * Holds an ordered list of waypoint objects and, when selected in the editor, draws blue lines
 * between consecutive entries.
 */
using UnityEngine;

[System.Serializable]
public class Way : MonoBehaviour {
    
    public  Way(){}
    
    public GameObject[] waypoint;
    
    // Draws gizmos when a game object is selected
    public virtual void OnDrawGizmosSelected()
    {	
        // Draws gizmos on Editor
        Gizmos.color = Color.blue;
        
        var n = waypoint.Length;
        // Starts at 1 so each segment joins an entry to the one before it, and with fewer than two
        // entries nothing is drawn. Each pair with a missing end is logged and skipped.
        for (var i = 1; i < n; ++i)
        {
            var start = waypoint[i - 1];
            var end = waypoint[i];
            if ( start && end )
            {
                 Gizmos.DrawLine(start.transform.position, end.transform.position);
            }
            else
            {
                Debug.Log("Null waypoints!");
            }
        }
        
        
    }
}
