/*
 * Hides the tap-to-skip screen when a tap both starts and ends on the tapLayout collider. It casts
 * one ray from the main camera on press and another on release.
 */
using UnityEngine;

public class TapToSkipScript : MonoBehaviour
{
    public Transform tapToSKipScreen;
    public Transform StartMenuScreen;

    public Transform currentScreen1;
    public Transform currentScreen2;
    public Transform currentScreen3;
    public Transform tapLayout;
    private Transform tempTransform;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))			//Detect if a finger (or the mouse) is touching the screen
        {
            // Cleared on every press so that a release can only match a collider hit by this same
            // press.
            tempTransform = null;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
                if (hit.transform != null)
                {
                    tempTransform = hit.transform;
                }
        }
        if (Input.GetMouseButtonUp(0))			//Detect if a finger (or the mouse) is touching the screen
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // A release counts only if it hits the same transform as the press and that transform
            // is tapLayout; dragging off the collider before release does nothing.
            if (Physics.Raycast(ray, out hit))
                if (hit.transform == tempTransform)
                    if (hit.transform == tapLayout)
                    {
                        tapToSKipScreen.gameObject.SetActive(false);
                    }
        }

    }
}
