/*
 * Shows the tutorial finished dialog. On enable it calls ZustaviZvuk(14), mutes four sfx entries,
 * plays two sounds and starts a half-second pop-in of the holder, while eight ray sprites fade
 * their alpha up and down together. Tapping the continue button hides the dialog and games screen,
 * shows the won/lost screen and, outside the editor, calls ShowInterstitialAds on the current
 * Android activity.
 */
using UnityEngine;

public class TutorialFinishedDialogScript : MonoBehaviour {

    public Transform holder;
    float timer = 0.5f;
    float tmp_time;
    float start = 0;
    public SpriteRenderer rays1;
    public SpriteRenderer rays2;
    public SpriteRenderer rays3;
    public SpriteRenderer rays4;
    public SpriteRenderer rays5;
    public SpriteRenderer rays6;
    public SpriteRenderer rays7;
    public SpriteRenderer rays8;
    /// <summary>
    /// Shared alpha for all ray sprites; color holds its direction, -1 fading out and 1 fading in.
    /// </summary>
    private float colorA = 1;
    private bool kreni;
    private int color;
    public Transform continueButton;
    public Transform finishedDIalog;
    public Transform gamesScreen;
    public Transform wonLostScreen;
    public PlaySounds pS;
    private Transform tempTransform;

    public Transform nextText;

    void Start () {
		
	}
    void OnEnable()
    {
        nextText.localScale = new Vector3(1f, 1f, 1f);

        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.ZustaviZvuk(14);
        }
        pS.sfxSounds[0].mute = true;
        pS.sfxSounds[23].mute = true;
        pS.sfxSounds[24].mute = true;
        pS.sfxSounds[25].mute = true;
        
        // Resets the pop-in so that each enable replays it from scale 0 over 0.5 seconds.
        timer = 0.5f;
        start = 0;
        tmp_time = timer;
        holder.localScale = new Vector3(0f, 0f, 1);
        kreni = true;
        colorA = 1;
        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.PustiZvuk(7);
            pS.PustiZvuk(18);
        }
        // Starting at full alpha makes the first Update pick color -1, so the rays fade out first.
        rays1.color = new Color(1f, 1f, 1, 1f);
        rays2.color = new Color(1f, 1f, 1, 1f);
        rays3.color = new Color(1f, 1f, 1, 1f);
        rays4.color = new Color(1f, 1f, 1, 1f);
        rays5.color = new Color(1f, 1f, 1, 1f);
        rays6.color = new Color(1f, 1f, 1, 1f);
        rays7.color = new Color(1f, 1f, 1, 1f);
        rays8.color = new Color(1f, 1f, 1, 1f);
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
            if (Physics.Raycast(ray, out hit))
                if (hit.transform == tempTransform)
                {
                    if (hit.transform == continueButton)
                    {
                        finishedDIalog.gameObject.SetActive(false);
                        gamesScreen.gameObject.SetActive(false);
                        wonLostScreen.gameObject.SetActive(true);
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }
                        // Skipped in the editor, where there is no Android activity to call.
                        if (Application.isEditor == false)
                        {
                            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    activity.Call("ShowInterstitialAds");
                                }
                            }
                        }
                    }
                }
        }

        if (kreni)
        {
            // Grows start by deltaTime/0.5 per frame, so scale reaches about 1 after 0.5 s; at 50
            // fps each frame adds 0.04, over about 25 frames. The scale written is one step ahead
            // of start.
            if (timer > 0)
            {

                holder.localScale = new Vector3(start + Time.deltaTime / tmp_time, start + Time.deltaTime / tmp_time, 1);

                start += Time.deltaTime / tmp_time;
                timer -= Time.deltaTime;
            }
            else
            {
                // Once the timer runs out, snaps to 0.9 on all three axes, including z.
                holder.localScale = new Vector3(0.9f, 0.9f, 0.9f);

                kreni = false;
            }
        }
        // The direction flips based on rays1 alone. Because the check runs before the step, alpha
        // can pass 1 or dip just under 0.2 for a frame; e.g. 0.21 minus 0.02 gives 0.19.
        if (rays1.color.a >= 1)
        {
            color = -1;
        }
        if (rays1.color.a <= 0.2f)
        {
            color = 1;
        }

        // Alpha moves at 1 per second, so a full sweep from 1 to 0.2 takes about 0.8 s.
        colorA += color * Time.deltaTime;
        rays1.color = new Color(1f, 1f, 1, colorA);
        rays2.color = new Color(1f, 1f, 1, colorA);
        rays3.color = new Color(1f, 1f, 1, colorA);
        rays4.color = new Color(1f, 1f, 1, colorA);
        rays5.color = new Color(1f, 1f, 1, colorA);
        rays6.color = new Color(1f, 1f, 1, colorA);
        rays7.color = new Color(1f, 1f, 1, colorA);
        rays8.color = new Color(1f, 1f, 1, colorA);
    }
}
