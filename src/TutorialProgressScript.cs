/*
 * Drives a tutorial screen as a chain of steps, where each step is unlocked by the one before it.
 * OnEnable resets every flag, timer and visibility and starts a slide-in. Each frame, Update then
 * runs, in this order: the slide (animirajCicu), the one-second wait before the r1 and r2 views
 * swap (evolve), the r2 grow pulse through FinishedAnimation (finishIt), and tap handling. Taps on
 * nextButton, saveButton1 and nextButtonAfterSave move the steps forward, and odlozi and
 * odloziPeru add delayed reveals. The last tap writes PlayerPrefs keys and passes control to
 * either the progress screen or the settings screen.
 */
using UnityEngine;
using System.Collections;

public class TutorialProgressScript : MonoBehaviour
{

    /// <summary>
    /// r1 and r2 each pair with a blur variant, and this script keeps one of each pair active: the
    /// plain r1 and blurred r2 on enable, then the opposite once the evolve timer runs out.
    /// </summary>
    public Transform r1;
    public Transform r1Blur;

    public Transform r2;
    public Transform r2Blur;

    public Transform cloud;
    public Transform dudeHolder;
    public Transform text;
    public Transform nextButton;

    public Transform text1;
    public Transform saveButton1;

    public Transform progressScreen;
    public Transform tutorialEndScreen;

    public Transform nextButtonAfterSave;
    public Transform afterSaveText;
    public Transform saveIcon;

    public Transform saveMainProgress;

    public Transform settingsScreen;


    public PlaySounds pS;

    /// <summary>
    /// Counter label, reset to "x2" on every enable and set to "x1" when saveButton1 is tapped.
    /// </summary>
    public TextMesh saves;

    public Transform saveText;
    public Transform saveText1;
    public Transform playText;

    /// <summary>
    /// Seconds left before the evolve step swaps r1 and r2. It is reset to 1 only in OnEnable and
    /// counts down only while evolve is true.
    /// </summary>
    private float timer = 1f;

    /// <summary>
    /// Target x for humanAndBalon, chosen from the camera half-width in OnEnable. Widths outside
    /// every band leave the previous value, which is 0 on the first enable.
    /// </summary>
    float granica;
    /// <summary>
    /// Transform under the pointer at press time; a release counts as a tap only if its raycast
    /// hits this same transform.
    /// </summary>
    Transform tempTransform;

    public Transform humanAndBalon;
    public Transform cicinOblak;

    /// <summary>
    /// Time limit on the slide-in: if it runs out before humanAndBalon reaches granica, Update
    /// snaps it to granica and finishes the step anyway.
    /// </summary>
    private float cicaTajmer = 2f;
    private bool animirajCicu = false;

    /// <summary>
    /// While true, Update calls FinishedAnimation every frame. timeToFinish counts that pulse down,
    /// and tempFinish is the value it is restored to afterwards.
    /// </summary>
    private bool finishIt = false;
    float timeToFinish = 1f;
    float tempFinish = 1f;

    /// <summary>
    /// Set only by the nextButton tap, so the r1/r2 swap cannot begin until the slide-in has shown
    /// that button.
    /// </summary>
    private bool evolve = true;


    /// <summary>
    /// Runs on every enable, so the tutorial always restarts from its first step instead of
    /// resuming.
    /// </summary>
    void OnEnable()
    {

        //Languages
        if (PlayerPrefs.GetString("language", "Engleski") == "Ruski" || PlayerPrefs.GetString("language", "Engleski") == "Nemacki")
        {
            saveText.localPosition = new Vector3(-0.469f, 0f, 0f);
            saveText1.localPosition = new Vector3(-0.469f, 0f, 0f);
            playText.localPosition = new Vector3(-0.469f, 0f, 0f);
        }
        else
        {
            saveText.localPosition = new Vector3(-0.347f, 0f, 0f);
            saveText1.localPosition = new Vector3(-0.347f, 0f, 0f);
            playText.localPosition = new Vector3(-0.347f, 0f, 0f);
        }


        // Half the visible world width. For example, with orthographicSize 5 on a 1080x1920 screen
        // it is 5 × 0.5625 = 2.8125, which falls in the first band and gives granica 0; on a
        // 1536x2048 screen it is 3.75, which gives -1.
        float cameraWidth = OrthographicBounds(Camera.main).extents.x;
        Debug.Log(cameraWidth);

        // The bands use strict bounds and leave gaps between them, so a width of exactly 3.0, for
        // instance, matches none of them.
        if (cameraWidth > 2.8f && cameraWidth < 2.82f)
        {
            granica = -0f;
        }

        if (cameraWidth > 2.9f && cameraWidth < 3f)
        {
            granica = -0.2f;
        }

        if (cameraWidth > 3.1f && cameraWidth < 3.2f)
        {
            granica = -0.4f;
        }

        if (cameraWidth > 3.3f && cameraWidth < 3.4f)
        {
            granica = -0.6f;
        }


        if (cameraWidth > 3.7f && cameraWidth < 3.8f)
        {
            granica = -1f;
        }


        r1.gameObject.SetActive(true);
        r1Blur.gameObject.SetActive(false);

        r2.gameObject.SetActive(false);
        r2Blur.gameObject.SetActive(true);

        cloud.gameObject.SetActive(false);
        dudeHolder.gameObject.SetActive(true);


        timer = 1f;
        animirajCicu = false;
        cicaTajmer = 2f;
        // Starts 1.7 units left of the target; at 2 units per second the slide takes about 0.85 s,
        // well inside the 2 s cicaTajmer.
        humanAndBalon.localPosition = new Vector3(granica - 1.7f, 0f, 0f);
        saves.text = "x2";

        timeToFinish = 1f;
        tempFinish = 1f;

        finishIt = false;
        evolve = false;

        cicinOblak.gameObject.SetActive(false);
        // Set after all the resets above so the slide starts cleanly on the next Update.
        animirajCicu = true;
        text.gameObject.SetActive(true);
        text1.gameObject.SetActive(false);
        nextButton.gameObject.SetActive(false);
        saveButton1.gameObject.SetActive(false);
        nextButtonAfterSave.gameObject.SetActive(false);
        afterSaveText.gameObject.SetActive(false);
        saveIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called once per frame while finishIt is true. It grows r2 by a fixed 0.002 per frame rather
    /// than per second, so at 60 fps the one-second pulse ends near scale 1.12. When timeToFinish
    /// reaches zero it restores scale 1 and the timer, clears finishIt so it stops being called,
    /// and starts odlozi.
    /// </summary>
    public void FinishedAnimation()
    {
        if (timeToFinish > 0)
        {
            timeToFinish = timeToFinish - Time.deltaTime;
            r2.localScale = new Vector3(r2.localScale.x + 0.002f, r2.localScale.y + 0.002f, 1.1f);

        }
        else
        {
            timeToFinish = tempFinish;
            r2.localScale = new Vector3(1f, 1f, 1f);
            finishIt = false;
            StartCoroutine(odlozi());
        }
    }

    /// <summary>
    /// After a 0.6 s pause, hides text and nextButton and shows text1 and saveButton1, which makes
    /// the save tap the next step.
    /// </summary>
    IEnumerator odlozi()
    {
        yield return new WaitForSeconds(0.6f);
        dudeHolder.gameObject.SetActive(true);
        text.gameObject.SetActive(false);
        text1.gameObject.SetActive(true);
        nextButton.gameObject.SetActive(false);
        saveButton1.gameObject.SetActive(true);


    }


    /// <summary>
    /// Re-shows dudeHolder 1.5 s after the save tap hid it.
    /// </summary>
    IEnumerator odloziPeru()
    {
        yield return new WaitForSeconds(1.5f);
        dudeHolder.gameObject.SetActive(true);
    }


    /// <summary>
    /// Called on the nextButton tap; the cloud stays visible until the evolve timer hides it again.
    /// </summary>
    void OpenDude()
    {
        dudeHolder.gameObject.SetActive(false);
        cloud.gameObject.SetActive(true);
    }

    void Update()
    {
        // Both branches end the slide the same way: clamp the position to granica, show nextButton
        // and cicinOblak, and call pS.PustiZvuk(12) only when the sound preference is the string
        // "True".
        if (animirajCicu)
        {
            if (cicaTajmer > 0)
            {
                if (humanAndBalon.localPosition.x < granica)
                {
                    cicaTajmer = cicaTajmer - Time.deltaTime;
                    // Moves 2 units per second regardless of frame rate; any overshoot on the last
                    // frame is removed when the next frame takes the else branch and clamps.
                    humanAndBalon.localPosition = new Vector3(humanAndBalon.localPosition.x + 2f * Time.deltaTime, 0f, 0f);
                }
                else
                {
                    humanAndBalon.localPosition = new Vector3(granica, 0f, 0f);
                    animirajCicu = false;
                    nextButton.gameObject.SetActive(true);
                    cicinOblak.gameObject.SetActive(true);
                    if (PlayerPrefs.GetString("sound", "True") == "True")
                    {
                        pS.PustiZvuk(12);
                    }

                }
            }
            else
            {
                humanAndBalon.localPosition = new Vector3(granica, 0f, 0f);
                animirajCicu = false;
                nextButton.gameObject.SetActive(true);
                cicinOblak.gameObject.SetActive(true);
                if (PlayerPrefs.GetString("sound", "True") == "True")
                {
                    pS.PustiZvuk(12);
                }
            }

        }

        // After the timer runs out, swaps to the r2 view, hides the cloud and hands over to the
        // finishIt pulse by setting finishIt and clearing evolve in the same frame.
        if (evolve)
        {
            if (timer > 0)
            {
                timer = timer - Time.deltaTime;
            }
            else
            {
                r1.gameObject.SetActive(false);
                r1Blur.gameObject.SetActive(true);

                r2.gameObject.SetActive(true);
                r2Blur.gameObject.SetActive(false);

                cloud.gameObject.SetActive(false);
                finishIt = true;
                evolve = false;
                if (PlayerPrefs.GetString("sound", "True") == "True")
                {
                    pS.PustiZvuk(15);
                }

            }
        }

        if (finishIt)
        {
            FinishedAnimation();
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Cleared first so that a press on empty space cannot pair with a release on an object
            // hit by an earlier press.
            tempTransform = null;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                // Do something with the object that was hit by the raycast.
                if (hit.transform != null)
                {
                    tempTransform = hit.transform;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                // Do something with the object that was hit by the raycast.
                if (hit.transform == tempTransform)
                {
                    if (hit.transform == nextButton)
                    {
                        OpenDude();
                        evolve = true;

                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }
                    }

                    if (hit.transform == saveButton1)
                    {

                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }
                        nextButtonAfterSave.gameObject.SetActive(true);
                        afterSaveText.gameObject.SetActive(true);
                        saveIcon.gameObject.SetActive(true);

                        dudeHolder.gameObject.SetActive(false);
                        saves.text = "x1";
                        text1.gameObject.SetActive(false);
                        saveButton1.gameObject.SetActive(false);

                        StartCoroutine(odloziPeru());
                    }

                    if (hit.transform == nextButtonAfterSave)
                    {

                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }

                        // tuta 0 marks the first completion. Rank keys carrying the current
                        // language name as a suffix are set to 1, tuta becomes 1 and the progress
                        // screen opens. Any later completion goes to the settings screen instead.
                        if (PlayerPrefs.GetInt("tuta", 0) == 0)
                        {
                            // Example: with no stored language, the keys written are
                            // savedRankEngleski, currentRankEngleski and newRankEngleski.
                            PlayerPrefs.SetInt("savedRank" + PlayerPrefs.GetString("language", "Engleski"), 1);
                            PlayerPrefs.SetInt("currentRank" + PlayerPrefs.GetString("language", "Engleski"), 1);
                            PlayerPrefs.SetInt("newRank" + PlayerPrefs.GetString("language", "Engleski"), 1);

                            saveMainProgress.gameObject.SetActive(true);
                            PlayerPrefs.SetInt("tuta", 1);
                            progressScreen.gameObject.SetActive(true);
                            tutorialEndScreen.gameObject.SetActive(false);

                            // Marks slot 1 of SystemExitAndroid.showedScreenOrDialog; the settings
                            // path below marks slot 5 instead.
                            SystemExitAndroid.showedScreenOrDialog[1] = true;
                        }
                        else
                        {
                            settingsScreen.gameObject.SetActive(true);
                            tutorialEndScreen.gameObject.SetActive(false);

                            SystemExitAndroid.showedScreenOrDialog[5] = true;
                        }

                    }
                }
            }
        }

    }

    /// <summary>
    /// Builds bounds centred on the camera position, with full width 2 × orthographicSize × aspect,
    /// height 2 × orthographicSize and zero depth. orthographicSize is used whatever the camera's
    /// projection.
    /// </summary>
    public Bounds OrthographicBounds(Camera camera)
    {
        float screenAspect = (float)Screen.width / (float)Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        Bounds bounds = new Bounds(
            camera.transform.position,
            new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
        return bounds;
    }
}
