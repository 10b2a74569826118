using UnityEngine;

/// <summary>
/// Handles taps on the about screen. A tap counts only when the press and the release hit the same
/// collider, so dragging off a button cancels it.
/// </summary>
public class About : MonoBehaviour
{
    public Transform privacyButton;
    public Transform creditsButton;
    public Transform backButton;

    public Transform aboutScreen;
    public Transform privacyPolicyScreen;
    public Transform creditsScreen;
    public Transform settingsScreen;

    public PlaySounds pS;
    private Transform tempTransform;

    void Start()
    {

    }

    void OnEnable()
    {
        // This is half the visible world width, taken from the screen aspect, so the button layout
        // fits each device.
        float tempX = OrthographicBounds(Camera.main).extents.x;
        leftRightSide(privacyButton, tempX);
        leftRightSide(creditsButton, tempX);
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            tempTransform = null;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform != null)
                {
                    // The press hit is remembered here and compared with the release hit below.
                    tempTransform = hit.transform;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();

            if (Physics.Raycast(ray, out hit))
            {
                // An action fires only if the release lands on the same transform as the press.
                if (hit.transform == tempTransform)
                {
                    if (hit.transform == privacyButton)
                    {
                        Application.OpenURL("https://www.studio.example/privacy-policy-for-free-apps/");
                    }

                    if (hit.transform == creditsButton)
                    {
                        creditsScreen.gameObject.SetActive(true);
                        aboutScreen.gameObject.SetActive(false);
                        // The SystemExitAndroid flags mark the newly shown screen as open and this
                        // one as closed. Both writes belong together.
                        SystemExitAndroid.showedScreenOrDialog[9] = true;
                        SystemExitAndroid.showedScreenOrDialog[7] = false;
                    }

                    if (hit.transform == backButton)
                    {
                        settingsScreen.gameObject.SetActive(true);
                        aboutScreen.gameObject.SetActive(false);
                        // Sound plays only when the stored "sound" value is "True". A missing key
                        // defaults to on.
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }
                        SystemExitAndroid.showedScreenOrDialog[5] = true;
                        SystemExitAndroid.showedScreenOrDialog[7] = false;
                    }
                }
            }
        }
    }


    //There are some pecularities to properly calculating the bounds for an orthographic camera, primarily when the aspect ratio is greater than 1 (the screen is wider than it is taller).The width of the camera view is determined by the aspect ratio, therefore calculating the bounds with a certain orthographicSize for the camera bounds is not as simple as making a bounds object using the camera.orthographicSize as the extents.
    public Bounds OrthographicBounds(Camera camera)
    {
        float screenAspect = (float)Screen.width / (float)Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        Bounds bounds = new Bounds(
          camera.transform.position,
          new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
        return bounds;
    }


    /// <summary>
    /// Stretches a button to the screen width. Both children sit one unit in from each edge, and
    /// the collider spans the width minus one. For example, t = 3 puts the children at -2 and 2 and
    /// gives a collider width of 5.
    /// </summary>
    private void leftRightSide(Transform transfLeft, float t)
    {
        transfLeft.GetChild(0).transform.localPosition = new Vector3(-(t - 1), 0, 1);
        transfLeft.GetChild(1).transform.localPosition = new Vector3((t - 1), 0, 1);
        transfLeft.GetComponent<BoxCollider>().size = new Vector3(t * 2 - 1, 1, 0);
    }
}
