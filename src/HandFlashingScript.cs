/*
 * Pulses this object's x and y scale every frame, shrinking by 0.01 until it drops below 0.7, then
 * growing by 0.01 until it passes 1, regardless of frame time.
 */
using UnityEngine;

public class HandFlashingScript : MonoBehaviour
{
    private float scaleX;
    private float scaleY;
    private float t;
    // Use this for initialization
    void Start()
    {
        scaleX = 1f;
        scaleY = 1f;
        t = 0.01f;
    }

    void Update()
    {
        if (scaleX < 0.7)
        {
            t = -0.01f;
        }
        if (scaleX >1f)
        {
            t = 0.01f;
        }
        scaleX -= t;
        scaleY -= t;
        transform.localScale = new Vector3(scaleX, scaleY, 1f);
    }
}
