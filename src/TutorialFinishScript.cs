/*
 * Closes the tutorial finish layout on a tap and returns either to the start menu or to the
 * settings screen, depending on the shared SystemExitAndroid.calledFromSettings flag. A tap is a
 * press and release that raycast to the same collider.
 */
using UnityEngine;

public class TutorialFinishScript : MonoBehaviour
{
    public Transform finishButton;
    public Transform finishLayout;
    public Transform nesto1;

    public Transform startMenuScreen;
    public Transform settingsScreen;

    private Transform tempTransform;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))			//Detect if a finger (or the mouse) is touching the screen
        {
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
            // Any collider hit by both press and release triggers the close, not only
            // finishButton.
            if (Physics.Raycast(ray, out hit))
                if (hit.transform == tempTransform)
                {
                    nesto1.gameObject.SetActive(false);
                    finishLayout.gameObject.SetActive(false);
                    // The start menu path marks showedScreenOrDialog slot 0 and stores 1 under
                    // both tuta and tuta1 in PlayerPrefs; the settings path marks slot 5 and saves
                    // nothing.
                    if (SystemExitAndroid.calledFromSettings == false)
                    {
                        startMenuScreen.gameObject.SetActive(true);
                        SystemExitAndroid.showedScreenOrDialog[0] = true;

                        PlayerPrefs.SetInt("tuta", 1);
                        PlayerPrefs.SetInt("tuta1", 1);
                    }
                    if (SystemExitAndroid.calledFromSettings == true)
                    {
                        settingsScreen.gameObject.SetActive(true);
                        SystemExitAndroid.showedScreenOrDialog[5] = true;
                    }
                }
        }

    }
}
