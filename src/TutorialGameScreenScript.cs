/*
 * Runs the interactive tutorial game screen in stages. On enable, a rocket appears in three steps
 * over 2 seconds alongside timed sounds. Then the character and balloon slide right to a stop that
 * depends on screen width, show a cloud and unlock the first tap target. Tapping it moves four
 * hint buttons onto the matching keyboard keys, swaps to the second stage and starts a looping
 * 120-second countdown. Tapping each hint reveals its letter, and once the P, A, N and D letters
 * are all shown the finish object is activated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialGameScreenScript : MonoBehaviour
{
    public Transform prvi;

    public Transform humanAndBalon;
    /// <summary>
    /// Target local x for humanAndBalon, picked in OnEnable from the camera's half-width.
    /// </summary>
    private float granica;
    private bool animirajCicu;

    public Transform r1;
    public Transform r2;
    public Transform r3;
    /// <summary>
    /// Counts down the rocket stages; pustiRaketu stays true until it reaches zero.
    /// </summary>
    private float timerZaRaketu = 2f;
    private bool pustiRaketu = true;

    public Transform cicinOblak;

    public Transform prvoClick;
    public Transform pClick;
    public Transform aClick;
    public Transform nClick;
    public Transform dClick;

    public Transform pLetter;
    public Transform aLetter;
    public Transform nLetter;
    public Transform dLetter;
    public Transform a1Letter;
    /// <summary>
    /// Upper limit on how long the slide may run; it only ticks down while the character is still
    /// moving.
    /// </summary>
    private float cicaTajmer = 2f;

    public Transform drugi;
    public Transform finishTuta;

    public PlaySounds pS;

    public Transform keyboardHolder;

    public TextMesh timerTextMesh;
    private bool startTime;
    /// <summary>
    /// Countdown in seconds, shown by ShowTime once startTime is set by the first tap target.
    /// </summary>
    private float timeLeft = 120f;

    private Transform tempTransform;

    void Start()
    {
    }
    void OnEnable()
    {
        // The first tap target stays unclickable until the slide ends and re-enables it.
        prvoClick.GetComponent<BoxCollider>().enabled = false;
        timerZaRaketu = 2f;
        prvi.gameObject.SetActive(true);
        // Rocket stages and the cloud start hidden so that the whole sequence replays each time
        // the screen is enabled.
        r1.gameObject.SetActive(false);
        r2.gameObject.SetActive(false);
        r3.gameObject.SetActive(false);
        cicinOblak.gameObject.SetActive(false);
        float x1 = OrthographicBounds(Camera.main).extents.x;
        Debug.Log(x1);

        // Half-width ranges map to stops from 0 down to -1. A 9:16 portrait screen with
        // orthographic size 5 gives 2.8125, so granica is 0; a value outside every range leaves
        // granica as it was.
        if(x1>2.8f && x1 < 2.82f)
        {
            granica = 0f;
        }
        if (x1 > 2.9f && x1 < 3f)
        {
            granica = -0.2f;
        }
        if (x1 > 3.1f && x1 < 3.2f)
        {
            granica = -0.4f;
        }
        if (x1 > 3.3f && x1 < 3.4f)
        {
            granica = -0.6f;
        }
        if (x1 > 3.7f && x1 < 3.8f)
        {
            granica = -1f;
        }
        // Starts 1.5 units left of the stop; at 2 units per second the slide takes 0.75 s.
        humanAndBalon.localPosition = new Vector3(granica-1.5f, 0f, 0f);
        pustiRaketu = true; animirajCicu = false; cicaTajmer = 2f;
        prvi.gameObject.SetActive(true);
        pLetter.gameObject.SetActive(false);
        aLetter.gameObject.SetActive(false);
        nLetter.gameObject.SetActive(false);
        dLetter.gameObject.SetActive(false);
        a1Letter.gameObject.SetActive(false);
        // For the Bugarski or Ruski language settings the hint and letter texts use Cyrillic; any
        // other value, including the Engleski default, uses Latin letters.
        if (PlayerPrefs.GetString("language","Engleski")=="Bugarski" || PlayerPrefs.GetString("language", "Engleski") == "Ruski")//bul
        {
            pClick.GetChild(0).GetComponent<TextMesh>().text = "П";
            aClick.GetChild(0).GetComponent<TextMesh>().text = "A";
            nClick.GetChild(0).GetComponent<TextMesh>().text = "Н";
            dClick.GetChild(0).GetComponent<TextMesh>().text = "Д";
            pLetter.GetComponent<TextMesh>().text = "П";
            aLetter.GetComponent<TextMesh>().text = "A";
            nLetter.GetComponent<TextMesh>().text = "Н";
            dLetter.GetComponent<TextMesh>().text = "Д";
            a1Letter.GetComponent<TextMesh>().text = "A";
        }
        else
        {
            pClick.GetChild(0).GetComponent<TextMesh>().text = "P";
            aClick.GetChild(0).GetComponent<TextMesh>().text = "A";
            nClick.GetChild(0).GetComponent<TextMesh>().text = "N";
            dClick.GetChild(0).GetComponent<TextMesh>().text = "D";
            pLetter.GetComponent<TextMesh>().text = "P";
            aLetter.GetComponent<TextMesh>().text = "A";
            nLetter.GetComponent<TextMesh>().text = "N";
            dLetter.GetComponent<TextMesh>().text = "D";
            a1Letter.GetComponent<TextMesh>().text = "A";
        }
        drugi.gameObject.SetActive(false);

        timeLeft = 120f;
        startTime = false;

        // The sound calls are 0.5 s apart and span 2 seconds, matching the rocket timer's starting
        // value.
        StartCoroutine(PlayRocketSound());
    }
    IEnumerator PlayRocketSound()
    {
        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.PustiZvuk(11);
        }
        yield return new WaitForSeconds(0.5f);
        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.PustiZvuk(11);
        }
        yield return new WaitForSeconds(0.5f);
        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.PustiZvuk(9);
            pS.PustiZvuk(11);
        }
        yield return new WaitForSeconds(0.5f);
        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.PustiZvuk(9);
        }
        yield return new WaitForSeconds(0.5f);
        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.PustiZvuk(9);
        }
    }

    /// <summary>
    /// Truncates to whole minutes and seconds and pads seconds below 10; e.g. 65.7 gives minute 1
    /// and second 5, shown as 1:05.
    /// </summary>
    private void ShowTime()
    {
        float minute = 0;
        float second = 0;

        minute = (int)(timeLeft / 60f);
        second = (int)(timeLeft % 60f);

        if (second < 10f)
        {
            timerTextMesh.text = minute + ":0" + second;
        }
        else
        {
            timerTextMesh.text = minute + ":" + second;
        }
    }
    void Update()
    {
        if (startTime)
        {
            // At zero the count restarts from 120 without calling ShowTime that frame, so the text
            // keeps its last value until the next frame.
            if (timeLeft > 0f)
            {
                timeLeft -= Time.deltaTime;
                ShowTime();
            }
            else
            {
                timeLeft = 120f;
            }
        }
        // Checked every frame, so finishTuta turns on the frame after the last of the four letters
        // appears. a1Letter is not required because it is only ever activated together with
        // aLetter.
        if (pLetter.gameObject.activeInHierarchy
            && aLetter.gameObject.activeInHierarchy
            && nLetter.gameObject.activeInHierarchy
            && dLetter.gameObject.activeInHierarchy)
        {
            finishTuta.gameObject.SetActive(true);
        }

        if (pustiRaketu)
        {
            // r1 shows below 1 s left, r2 below 0.5 s, and r3 once the timer passes zero, which
            // also starts the slide.
            if (timerZaRaketu > 0f)
            {
                timerZaRaketu -= Time.deltaTime;
                if (timerZaRaketu < 1f)
                {
                    r1.gameObject.SetActive(true);
                }
                if (timerZaRaketu < 0.5f)
                {
                    r2.gameObject.SetActive(true);
                }
            }
            else
            {
                r3.gameObject.SetActive(true);
                pustiRaketu = false;
                animirajCicu = true;
            }
        }

        if (animirajCicu)
        {
            // Moves right at 2 units per second until x reaches granica or cicaTajmer's 2 seconds
            // run out. Both endings snap to granica, show the cloud, play sound 12 and enable the
            // first tap target's collider.
            if (cicaTajmer > 0f)
            {
                if (humanAndBalon.localPosition.x < granica)
                {
                    cicaTajmer -= Time.deltaTime;
                    humanAndBalon.localPosition = new Vector3(humanAndBalon.localPosition.x + 2 * Time.deltaTime, 0f, 0f);
                }
                else
                {
                    humanAndBalon.localPosition = new Vector3(granica, 0f, 0f);
                    animirajCicu = false;
                    cicinOblak.gameObject.SetActive(true);
                    if (PlayerPrefs.GetString("sound", "True") == "True")
                    {
                         pS.PustiZvuk(12);
                    }
                    prvoClick.GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                humanAndBalon.localPosition = new Vector3(granica, 0f, 0f);
                animirajCicu = false;
                cicinOblak.gameObject.SetActive(true);
                if (PlayerPrefs.GetString("sound", "True") == "True")
                {
                    pS.PustiZvuk(12);
                }
                prvoClick.GetComponent<BoxCollider>().enabled = true;
            }
        }

        // A tap counts only when press and release raycast to the same transform.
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
            if (Physics.Raycast(ray, out hit))
                if (hit.transform == tempTransform)
                {
                    if (hit.transform == prvoClick)
                    {
                        // Each hint button is placed on the keyboard key whose name starts with
                        // its Latin or Cyrillic letter, at z -2. If several keys match, the last
                        // child wins; with no match, the hint keeps its old position.
                        for(int i = 0; i < keyboardHolder.childCount; i++)
                        {
                            if (keyboardHolder.GetChild(i).name[0] == 'A' || keyboardHolder.GetChild(i).name[0] == 'А')
                            {
                                aClick.transform.localPosition = new Vector3(keyboardHolder.GetChild(i).transform.localPosition.x, keyboardHolder.GetChild(i).transform.localPosition.y, -2f);
                            }
                            if (keyboardHolder.GetChild(i).name[0] == 'P' || keyboardHolder.GetChild(i).name[0] == 'П')
                            {
                                pClick.transform.localPosition = new Vector3(keyboardHolder.GetChild(i).transform.localPosition.x, keyboardHolder.GetChild(i).transform.localPosition.y, -2f);
                            }
                            if (keyboardHolder.GetChild(i).name[0] == 'N' || keyboardHolder.GetChild(i).name[0] == 'Н')
                            {
                                nClick.transform.localPosition = new Vector3(keyboardHolder.GetChild(i).transform.localPosition.x, keyboardHolder.GetChild(i).transform.localPosition.y, -2f);
                            }
                            if (keyboardHolder.GetChild(i).name[0] == 'D'|| keyboardHolder.GetChild(i).name[0] == 'Д')
                            {
                                dClick.transform.localPosition = new Vector3(keyboardHolder.GetChild(i).transform.localPosition.x, keyboardHolder.GetChild(i).transform.localPosition.y, -2f);
                            }
                        }
                        
                        // Swaps to the second stage and starts the countdown.
                        prvi.gameObject.SetActive(false);
                        drugi.gameObject.SetActive(true);
                        startTime = true;
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }
                    }
                    // Each letter hint only ever turns its letter on; repeated taps replay sound 4
                    // without further change.
                    if (hit.transform == pClick)
                    {
                        pLetter.gameObject.SetActive(true);
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(4);
                        }
                    }
                    // The A hint reveals both A letters, aLetter and a1Letter.
                    if (hit.transform == aClick)
                    {
                        aLetter.gameObject.SetActive(true);
                        a1Letter.gameObject.SetActive(true);
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(4);
                        }
                    }
                    if (hit.transform == nClick)
                    {
                        nLetter.gameObject.SetActive(true);
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(4);
                        }
                    }
                    if (hit.transform == dClick)
                    {
                        dLetter.gameObject.SetActive(true);
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(4);
                        }
                    }
                }
        }
    }
    /// <summary>
    /// Full orthographic view size; extents.x is half the visible width, e.g. size 5 at 1080x1920
    /// gives 2.8125.
    /// </summary>
    public Bounds OrthographicBounds(Camera camera)
    {
        float screenAspect = (float)Screen.width / (float)Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        Bounds bounds = new Bounds(camera.transform.position, new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
        return bounds;
    }

}
