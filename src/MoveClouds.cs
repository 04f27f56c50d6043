/*
 * Scrolls this renderer's main texture to the left at speed texture widths per second, keeping the
 * x offset in (0, 1].
 */
using UnityEngine;

[System.Serializable]
public class MoveClouds : MonoBehaviour
{
    public  MoveClouds()
    {
        speed = 0.15f;
        offset = Vector2.zero;
    }
    public float speed;
    
    private Vector2 offset;
    
    public virtual void Update()
    {
        offset.x -= Time.deltaTime * speed;
        
        // Wraps around once the offset drops to 0 or below. For example, 0.05 minus 0.15*0.5 gives
        // -0.025, which becomes 0.975.
        if (MathUtils.realLsEq(offset.x, 0))
            offset.x += 1.0f;
        
        renderer.material.mainTextureOffset = offset;
    }
}
