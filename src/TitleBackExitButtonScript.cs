/*
 * When enabled, places the x transform at the left or right edge of the camera view, at height 4.5
 * and depth -2, pulled inward by offSet.
 */
using UnityEngine;

public class TitleBackExitButtonScript : MonoBehaviour
{
    public Transform x;
    public bool leftOrRight;

    public float offSet;

    void OnEnable()
    {
        float x1 = OrthographicBounds(Camera.main).extents.x;
        leftRightSide(x, x1);
    }
    public Bounds OrthographicBounds(Camera camera)
    {
        float screenAspect = (float)Screen.width / (float)Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        // Full view size from orthographic size and screen aspect; e.g. size 5 at 1080x1920 gives
        // height 10 and width 5.625, so extents.x is 2.8125.
        Bounds bounds = new Bounds(camera.transform.position, new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
        return bounds;
    }

    void leftRightSide(Transform transfLeft, float t)
    {
        if (leftOrRight == true)
        {
            // leftOrRight true mirrors to the left edge: with half-width 2.8125 and offSet 0.5, x
            // becomes -2.3125.
            transfLeft.transform.position = new Vector3(-(t - offSet), 4.5f, -2f);
        }
        if (leftOrRight == false)
        {

            transfLeft.transform.position = new Vector3(t - offSet, 4.5f, -2f);
        }
    }
}
