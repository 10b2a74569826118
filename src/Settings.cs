/*
 * Runs the settings screen. On enable it shows the saved flag sprite, sets each toggle button's
 * on/off icon from PlayerPrefs, and spreads each button's two child parts toward the left and
 * right edges of the main camera's view. Update turns a mouse press and release on the same
 * unmoved collider into a tap, then acts on whichever button was hit. Taps switch screens and
 * update the shared SystemExitAndroid flags, flip the stored music, sound and notification
 * settings, or call methods on the Android activity. turnMusicSoundOnOff handles the music and
 * sound flips and reads SetRandomCharacterMainScreen.karakteri to restart the right clip.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

    public Transform shopButton;
    public Transform backButton;
    public Transform musicButton;
    public Transform soundButton;
    public Transform languageButton;
    public Transform tutorialButton;    
    public Transform rateButton;
    public Transform moreButton;
    public Transform aboutButton;
    public Transform resetButton;
    public Transform notificationButton;    

    public Transform startMenuScreen;
    public Transform settingsScreen;
    public Transform languageScreen;    
    public Transform aboutScreen;
    public Transform shopScreen;

    public Sprite[] flags;
    public Transform flagHolder;
    public Transform shopBackButton;
    public Transform tutorialScreen;
    public Transform shopText; 
    public PlaySounds pS;
    public Transform resetDialog;
    /// <summary>
    /// Collider hit on the last press, or null if the press hit nothing; a release counts only when
    /// it hits this same transform.
    /// </summary>
    private Transform tempTransform;
    /// <summary>
    /// World positions of the pressed transform at press and at release. A tap is ignored when they
    /// differ, so a button that moved in between does not fire.
    /// </summary>
    private Vector3 tempV3down;
    private Vector3 tempV3up;
    /// <summary>
    /// These hold the stored settings as read in OnEnable; the tap handlers read and write
    /// PlayerPrefs directly instead of using these fields.
    /// </summary>
    private bool musicOffOn = true;
    private bool soundOffOn = true;
    private bool notfOnOff = true;

	void Start () {

    }

    void OnEnable()
    {
        shopText.localScale = new Vector3(1, 1, 1);
        // Saved flag index, which is 0 when never set; it must lie inside flags or the array
        // lookup throws.
        int flagInt = PlayerPrefs.GetInt("FLAG", 0);
        flagHolder.GetComponent<SpriteRenderer>().sprite = flags[flagInt];
        // bool.Parse accepts "True" or "False" in any letter case and throws on any other text;
        // values written back come from bool.ToString, which produces exactly these.
        musicOffOn = bool.Parse(PlayerPrefs.GetString("music", "True"));      
        // Each toggle button keeps two icons under child 1: child 0 is shown when the setting is
        // on, and child 1 when it is off.
        if (!musicOffOn)
        {
            musicButton.GetChild(1).GetChild(0).gameObject.SetActive(false);
            musicButton.GetChild(1).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            musicButton.GetChild(1).GetChild(0).gameObject.SetActive(true);
            musicButton.GetChild(1).GetChild(1).gameObject.SetActive(false);
        }
        soundOffOn = bool.Parse(PlayerPrefs.GetString("sound", "True"));
        if (!soundOffOn)
        {
            soundButton.GetChild(1).GetChild(0).gameObject.SetActive(false);
            soundButton.GetChild(1).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            soundButton.GetChild(1).GetChild(0).gameObject.SetActive(true);
            soundButton.GetChild(1).GetChild(1).gameObject.SetActive(false);
        }
        notfOnOff = bool.Parse(PlayerPrefs.GetString("notif", "True"));
        if(!notfOnOff)
        {
            notificationButton.GetChild(1).GetChild(0).gameObject.SetActive(false);
            notificationButton.GetChild(1).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            notificationButton.GetChild(1).GetChild(0).gameObject.SetActive(true);
            notificationButton.GetChild(1).GetChild(1).gameObject.SetActive(false);
        }
        // Half the visible width in world units. For example, orthographicSize 5 on a 1920x1080
        // screen gives a height of 10 and a width of about 17.78, so tt is about 8.89 and each
        // button's parts sit at local x -7.89 and 7.89.
        float tt =  OrthographicBounds(Camera.main).extents.x;
        leftRightSide(shopButton,tt);
        leftRightSide(musicButton, tt);
        leftRightSide(soundButton, tt);
        leftRightSide(languageButton, tt);
        leftRightSide(tutorialButton, tt);
        leftRightSide(rateButton, tt);
        leftRightSide(moreButton, tt);
        leftRightSide(aboutButton, tt);
        leftRightSide(resetButton,tt);
        leftRightSide(notificationButton, tt);

    }
	// Update is called once per frame
	void Update () {

        // A press only records what was hit; every action happens on release.
        if (Input.GetMouseButtonDown(0))
        {
            tempTransform = null;
            // Physics.Raycast only finds 3D colliders, so each button needs one to be tappable.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform != null)
                {
                    tempTransform = hit.transform;
                    tempV3down = new Vector3(hit.transform.position.x, hit.transform.position.y, hit.transform.position.z);
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            
            if (Physics.Raycast(ray, out hit))
            {

                // If the press hit nothing, tempTransform is null, while a successful raycast
                // always returns a non-null transform, so the release is ignored.
                if (hit.transform == tempTransform)
                {
                    tempV3up = new Vector3(hit.transform.position.x, hit.transform.position.y, hit.transform.position.z);

                    if (hit.transform == backButton && tempV3down == tempV3up)
                    {
                        startMenuScreen.gameObject.SetActive(true);
                        settingsScreen.gameObject.SetActive(false);
                        // Click sounds play only when the stored sound string is exactly "True".
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }
                        // Leaving the settings screen clears entry 5 and sets the entry for the
                        // screen being opened; the other navigation branches follow the same
                        // pattern.
                        SystemExitAndroid.showedScreenOrDialog[0] = true;
                        SystemExitAndroid.showedScreenOrDialog[5] = false;
                    }
                    if (hit.transform == musicButton && tempV3down == tempV3up)
                    {
                        
                        // The click plays after the toggle and depends only on the sound setting,
                        // so switching music on or off still clicks.
                        turnMusicSoundOnOff(musicButton, "music");
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(10);
                        }
                        
                    }
                    if (hit.transform == soundButton && tempV3down == tempV3up)
                    {
                        // The sound check below runs after the new value is written, so switching
                        // sound off plays no click and switching it on plays one.
                        turnMusicSoundOnOff(soundButton, "sound");
                         if (PlayerPrefs.GetString("sound", "True") == "True")
                    {
                        pS.PustiZvuk(10);
                    }
                    }
                    if (hit.transform == languageButton && tempV3down == tempV3up)
                    {
                        languageScreen.gameObject.SetActive(true);
                        settingsScreen.gameObject.SetActive(false);
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }
                        SystemExitAndroid.showedScreenOrDialog[5] = false;
                        SystemExitAndroid.showedScreenOrDialog[6] = true;
                    }
                    if (hit.transform == tutorialButton && tempV3down == tempV3up)
                    {
                        settingsScreen.gameObject.SetActive(false);
                        tutorialScreen.gameObject.SetActive(true);
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }
                        SystemExitAndroid.showedScreenOrDialog[5] = false;
                        // Marks that the tutorial was opened from settings; unlike the other
                        // screen changes, this sets no showedScreenOrDialog entry to true.
                        SystemExitAndroid.calledFromSettings = true;
                    }
                    if (hit.transform == rateButton && tempV3down == tempV3up)
                    {
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }                        
                        // Native calls are skipped in the editor, where there is no Android
                        // activity; on a device, the current activity object receives a call to
                        // RateUs.
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject obj = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    obj.Call("RateUs");
                                }
                            }
                        }
                    }
                    if (hit.transform == moreButton && tempV3down == tempV3up)
                    {
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }
                        // Same native path as the rate button, but it calls MoreGames.
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject obj = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    obj.Call("MoreGames");
                                }
                            }
                        }
                    }
                    if (hit.transform == aboutButton && tempV3down == tempV3up)
                    {
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }
                        aboutScreen.gameObject.SetActive(true);
                        settingsScreen.gameObject.SetActive(false);
                        SystemExitAndroid.showedScreenOrDialog[5] = false;
                        SystemExitAndroid.showedScreenOrDialog[7] = true;
                    }
                    if (hit.transform == shopButton && tempV3down == tempV3up)
                    {                       
                        
                        // The shop opens only when SystemExitAndroid.shopOnline is set. Otherwise
                        // the activity's noInternetConnection method is called and clip 2 plays
                        // instead of clip 1.
                        if (SystemExitAndroid.shopOnline)
                        {

                            if (PlayerPrefs.GetString("sound", "True") == "True")
                            {
                                pS.PustiZvuk(1);
                            }
                            shopScreen.gameObject.SetActive(true);
                            shopBackButton.gameObject.SetActive(true);
                            settingsScreen.gameObject.SetActive(false);
                            // Records that the shop was reached from settings, alongside showing
                            // shopBackButton.
                            SystemExitAndroid.shopFromSettings = true;
                            SystemExitAndroid.showedScreenOrDialog[5] = false;
                            SystemExitAndroid.showedScreenOrDialog[4] = true;
                        }
                        else
                        {
                            if (!Application.isEditor)
                            {
                                using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                {
                                    using (AndroidJavaObject obj = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                    {
                                        obj.Call("noInternetConnection");
                                    }
                                }
                            }
                            if (PlayerPrefs.GetString("sound", "True") == "True")
                            {
                                pS.PustiZvuk(2);
                            }
                        }
                    }
                    if (hit.transform == resetButton && tempV3down == tempV3up)
                    {
                        // This branch only opens resetDialog and clears nothing here;
                        // settingsScreen is left active, unlike in the other navigation branches.
                        Debug.Log("RESET ALL");
                        resetDialog.gameObject.SetActive(true);
                        SystemExitAndroid.showedScreenOrDialog[22] = true;
                        SystemExitAndroid.showedScreenOrDialog[5] = false;
                        
                    }
                    if (hit.transform == notificationButton && tempV3down == tempV3up)
                    {

                        // The notification toggle flips the stored string and the icons directly,
                        // with no sound and no native call, unlike music and sound.
                        bool tempNotif = bool.Parse(PlayerPrefs.GetString("notif", "True"));
                        if(tempNotif)
                        {
                            notificationButton.GetChild(1).GetChild(0).gameObject.SetActive(false);
                            notificationButton.GetChild(1).GetChild(1).gameObject.SetActive(true);
                            tempNotif = false;
                        }
                        else
                        {
                            notificationButton.GetChild(1).GetChild(0).gameObject.SetActive(true);
                            notificationButton.GetChild(1).GetChild(1).gameObject.SetActive(false);
                            tempNotif = true;
                        }
                        PlayerPrefs.SetString("notif", tempNotif.ToString());
                    }  
                }
            }
        }
	}
    /// <summary>
    /// Flips the setting stored under type ("music" or "sound" from the callers). It reports the
    /// change to the activity's FlrryFromUnity method as "_" + type + "_off_SettingsEkran" or
    /// "_on_" accordingly, swaps the icon pair under child 1 of xxx, and writes the new value back
    /// last.
    /// </summary>
    void turnMusicSoundOnOff(Transform xxx, string type)
    {
        
        bool tempMusSounOnOff = bool.Parse(PlayerPrefs.GetString(type, "True"));
       
        if (tempMusSounOnOff)
        {
            Debug.Log("FLURRY------->" +" _"+type+ "_off_SettingsEkran");
            if (!Application.isEditor)
            {
                using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        obj.Call("FlrryFromUnity", "_" + type + "_off_SettingsEkran");
                    }
                }
            }
            
            
            xxx.GetChild(1).GetChild(0).gameObject.SetActive(false);
            xxx.GetChild(1).GetChild(1).gameObject.SetActive(true);
            tempMusSounOnOff = false;
            // Turning music off stops all four character clips, since any one of them may be the
            // clip currently playing.
            if(type == "music")
            {
               
                pS.ZustaviZvuk(0);
                pS.ZustaviZvuk(24);
                pS.ZustaviZvuk(23);
                pS.ZustaviZvuk(25);
            }
        }
        else
        {
            
            Debug.Log("FLURRY------->" + " _" + type+"_on_SettingsEkran");
            if (!Application.isEditor)
            {
                using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        obj.Call("FlrryFromUnity", "_" + type + "_on_SettingsEkran");
                    }
                }
            }
            
            xxx.GetChild(1).GetChild(0).gameObject.SetActive(true);
            xxx.GetChild(1).GetChild(1).gameObject.SetActive(false);
            tempMusSounOnOff = true;
            // Turning music on restarts only the clip for the character that
            // SetRandomCharacterMainScreen picked, using the same table as that class.
            if (type == "music")
            {    if(SetRandomCharacterMainScreen.karakteri == 1 || SetRandomCharacterMainScreen.karakteri == 2)
        {
            pS.PustiZvuk(0);
        }
        if(SetRandomCharacterMainScreen.karakteri == 0 || SetRandomCharacterMainScreen.karakteri == 5)
        {
            pS.PustiZvuk(23);
        }
        if(SetRandomCharacterMainScreen.karakteri == 4 || SetRandomCharacterMainScreen.karakteri == 7)
        {
            pS.PustiZvuk(25);
        }
        if(SetRandomCharacterMainScreen.karakteri == 3 || SetRandomCharacterMainScreen.karakteri == 6)
        {
            pS.PustiZvuk(24);
        } 
            }
        }
        // Written after both branches, so code that reads PlayerPrefs after this call, such as the
        // click check in Update, sees the new value.
        PlayerPrefs.SetString(type, tempMusSounOnOff.ToString());
    }
    /// <summary>
    /// Builds view bounds centred on the camera, using orthographicSize (half the view height) and
    /// the screen aspect ratio; depth is zero, and the result is meaningful only for an
    /// orthographic camera.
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
    private void leftRightSide(Transform transfLeft,float t)
    {
        // Child 0 is placed one unit inside the left edge and child 1 one unit inside the right
        // edge, both at local y 0 and z 1. These positions are relative to the button, so they
        // line up with the view edges only when the button sits at the camera's x with unit scale.
        transfLeft.GetChild(0).transform.localPosition = new Vector3(-(t-1), 0, 1);
        transfLeft.GetChild(1).transform.localPosition = new Vector3(t-1, 0, 1);
    }
}
