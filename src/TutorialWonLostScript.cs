/*
 * Runs an end-of-tutorial screen. OnEnable localises the labels and letter texts, hides the cloud
 * and buttons, picks a fun fact from the FLAG preference and restarts an animator at half speed.
 * Update ramps the animator speed for 1.1 s and then starts finishThisShit, which reveals the
 * cloud and then the share and next buttons on a timed schedule. A tap, meaning a press and
 * release on the same transform, can lead to the settings screen, call the Android activity to
 * share, or open the fact's URL. That last tap depends on setFunFact having stored the URL during
 * OnEnable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialWonLostScript : MonoBehaviour {


    /// <summary>
    /// Reset to local position (5.05, -3, 0) on every enable.
    /// </summary>
    public Transform anlien;

    /// <summary>
    /// Five letter labels that OnEnable fills with a Cyrillic or a Latin set, depending on the
    /// stored language.
    /// </summary>
    public TextMesh p;
    public TextMesh a;
    public TextMesh n;
    public TextMesh d;
    public TextMesh a1;

    public Text funText;

    public Transform nextText;
    public Transform shareText;

    Transform tempTransform;

    public Transform cloudText;
    public Transform cloudTitle;
    public Transform cloudBackground;
    public Animator anim;
    /// <summary>
    /// Seconds of animator speed ramp left; while it is positive and temp is true, Update adds
    /// deltaTime to anim.speed.
    /// </summary>
    private float time;

    public Transform nextButtonTransform;
    public Transform shareButtonTransform;

    public Animator animNext;
    public Animator animShare;

    public Transform StartMenuScreen;
    public Transform settingsScreen;

    /// <summary>
    /// Transforms compared with the raycast hit on release. nextButtonTransform and
    /// shareButtonTransform, by contrast, are only shown or hidden by this script.
    /// </summary>
    public Transform nextButtpnClick;
    public Transform shareButtonClick;
    public Transform moreInfo;



    public PlaySounds pS;


    /// <summary>
    /// Overwritten by setFunFact on every enable; the moreInfo tap passes it to the activity's
    /// OpenURL.
    /// </summary>
    string URL = "https://en.wikipedia.org/wiki/Giant_panda";
    /// <summary>
    /// True while the speed ramp runs. It is cleared when the ramp ends, so finishThisShit starts
    /// once per enable.
    /// </summary>
    bool temp = true;
    void OnEnable()
    {

        //Languages
        if (PlayerPrefs.GetString("language", "Engleski") == "Portugalski" || PlayerPrefs.GetString("language", "Engleski") == "Ruski" || PlayerPrefs.GetString("language", "Engleski") == "Spanski")
        {
            nextText.localPosition = new Vector3(-0.455f, 0.018f, 0f);
            shareText.localPosition = new Vector3(-0.445f, 0.018f, 0f);


        }
        else
        {
            nextText.localPosition = new Vector3(-0.375f, 0.018f, 0f);
            shareText.localPosition = new Vector3(-0.375f, 0.018f, 0f);
        }

        //Sound
        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.PustiZvuk(11);
            pS.ZustaviZvuk(14);
        }

        // Bugarski and Ruski get the Cyrillic letter set; every other language, including the
        // default Engleski, gets the Latin one.
        if (PlayerPrefs.GetString("language", "Engleski") == "Bugarski"  || PlayerPrefs.GetString("language","Engleski") == "Ruski")
        {
            p.text = "П";
            a.text = "A";
            n.text = "Н";
            d.text = "Д";
            a1.text = "A";
        }
        else
        {
            p.text = "P";
            a.text = "A";
            n.text = "N";
            d.text = "D";
            a1.text = "A";
        }



        //cloud
        cloudText.gameObject.SetActive(false);
        cloudTitle.gameObject.SetActive(false);
        cloudBackground.gameObject.SetActive(false);

        shareButtonTransform.gameObject.SetActive(false);
        nextButtonTransform.gameObject.SetActive(false);

        anlien.transform.localPosition = new Vector3(5.05f, -3f, 0f);
        setFunFact();


       

        // Speed starts at 0.5, and Update adds each frame's deltaTime for 1.1 s, so it ends near
        // 0.5 + 1.1 = 1.6 whatever the frame rate.
        anim.speed = 0.5f;
        time = 1.1f;
        temp = true;
        // Clears the animator's finished parameter on every enable; nothing in this script sets it
        // to true.
        anim.SetBool("finished",false);

    }

    /// <summary>
    /// Maps PlayerPrefs FLAG values 0 to 12 to a fact string and a URL, always setting the two
    /// together. Any other value, negatives included, gets the same pair as 0. The share tap passes
    /// the same FLAG value to ShareApp.
    /// </summary>
    public void setFunFact()
    {
        
        int flag = 0;
        flag = PlayerPrefs.GetInt("FLAG", 0);
        if (flag == 0)
        {
            funText.text = "In China, killing a Panda is punishable by death.";
            URL = "https://en.wikipedia.org/wiki/Giant_panda";
        }
        else if (flag == 1)
        {
            funText.text = "La femelle du panda n'est fertile que 3 jour par an.";
            URL = "https://fr.wikipedia.org/wiki/Panda_g%C3%A9ant";
        }
        else if (flag == 2)
        {
            funText.text = "Los pandas no tienen sitios específicos donde dormir. Simplemente se tumban donde están cuando tienen sueño.";
            URL = "https://es.wikipedia.org/wiki/Ailuropoda_melanoleuca";

        }
        else if (flag == 3)
        {
            funText.text = "В дикой природе осталось всего лишь около 1600 панд.";
            URL = "https://ru.wikipedia.org/wiki/%D0%9F%D0%B0%D0%BD%D0%B4%D0%B0";

        }
        else if (flag == 4)
        {
            funText.text = "В Китай има смъртна присъда за убийството на панда.";
            URL = "https://bg.wikipedia.org/wiki/%D0%93%D0%BE%D0%BB%D1%8F%D0%BC%D0%B0_%D0%BF%D0%B0%D0%BD%D0%B4%D0%B0";

        }
        else if (flag == 5)
        {
            funText.text = "Ako ste se pitali zašto se ulaže toliko veliki napor u zaštiti pandi, odgovor je da one odbijaju surađivati - jedu pogrešnu hranu, ne žele da se pare i poprilično su loši i nemarni roditelji!";
            URL = "https://hr.wikipedia.org/wiki/Panda";

        }
        else if (flag == 6)
        {
            funText.text = "Die chinesischen Bären schlafen gerne und viel. Einen festen Schlafplatz haben sie aber nicht – sobald sie müde werden schlafen sie ein. Egal wo, egal wie.";
            URL = "https://de.wikipedia.org/wiki/Gro%C3%9Fer_Panda";

        }
        else if (flag == 7)
        {
            funText.text = "A hím pandák kézenállva pisiléssel jelölik meg a területükhöz tartozó fákat.";
            URL = "https://hu.wikipedia.org/wiki/%C3%93ri%C3%A1spanda";

        }
        else if (flag == 8)
        {
            funText.text = "Il panda è una specie in via di estinzione protetta dal WWF. Ne restano solo 1.600 esemplari che vivono nelle foreste della Cina.";
            URL = "https://it.wikipedia.org/wiki/Ailuropoda_melanoleuca";

        }
        else if (flag == 9)
        {
            funText.text = "Panda gali bliauti, cypsėti, aimanuoti, bambėti, baubti ir stūgauti. Bet ji nė velnio nesupranta apie kung fu.";
            URL = "https://lt.wikipedia.org/wiki/Did%C5%BEioji_panda";

        }
        else if (flag == 10)
        {
            funText.text = "W Chinach zabicie pandy karane jest śmiercią.";
            URL = "https://pl.wikipedia.org/wiki/Panda_wielka";

        }
        else if (flag == 11)
        {
            funText.text = "Uma pele panda vale entre US $ 60.000 e US $ 100.000 no mercado de comércio ilegal";
            URL = "https://pt.wikipedia.org/wiki/Panda-gigante";

        }
        else if (flag == 12)
        {
            funText.text = "Ako ste se pitali zašto se ulaže toliko veliki napor u zaštiti pandi, odgovor je da one odbijaju da sarađuju - jedu pogrešnu hranu, ne žele da se pare i poprilično su loši i nemarni roditelji!";
            URL = "https://sr.wikipedia.org/wiki/%D0%8F%D0%B8%D0%BD%D0%BE%D0%B2%D1%81%D0%BA%D0%B0_%D0%BF%D0%B0%D0%BD%D0%B4%D0%B0";

        }
        else
        {
            funText.text = "In China, killing a Panda is punishable by death.";
            URL = "https://en.wikipedia.org/wiki/Giant_panda";

        }


    }


    /// <summary>
    /// Timeline after the ramp ends. At 0 s the cloud parts appear and PustiZvuk(12) may be called.
    /// At 0.4 s the share button appears with shareAnim. At 0.6 s PustiZvuk(16) may be called. At
    /// 1.0 s the next button appears. At 1.2 s nextAnim starts with PustiZvuk(13). Each call checks
    /// the sound preference on its own.
    /// </summary>
    IEnumerator finishThisShit()
    {

        cloudText.gameObject.SetActive(true);
        cloudTitle.gameObject.SetActive(true);
        cloudBackground.gameObject.SetActive(true);

        Debug.Log("OVDE");
        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.PustiZvuk(12);
        }

        yield return new WaitForSeconds(0.4f);

        shareButtonTransform.gameObject.SetActive(true);
        animShare.SetBool("shareAnim", true);


        yield return new WaitForSeconds(0.2f);
        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.PustiZvuk(16);
        }

        yield return new WaitForSeconds(0.4f);

        nextButtonTransform.gameObject.SetActive(true);


        yield return new WaitForSeconds(0.2f);
        animNext.SetBool("nextAnim", true);

        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.PustiZvuk(13);
        }

    }

    void Update()
    {

        // Ramp phase: runs until time drops to zero or below, then hands over to the coroutine and
        // stops itself through temp.
        if (temp)
        {
            if (time > 0)
            {
                anim.speed = anim.speed + Time.deltaTime;

                time -= Time.deltaTime;

            }
            else
            {

                temp = false;
                StartCoroutine(finishThisShit());
            }
        }


        if (Input.GetMouseButtonDown(0))
        {
            // Cleared first so that a press that hits nothing cannot pair with a release on an
            // object hit earlier.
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

                    // Switches to the settings screen. The unmuting of pS.sfxSounds entries 0, 23,
                    // 24 and 25 below runs whatever the sound preference, unlike the PustiZvuk
                    // call above it.
                    if (hit.transform == nextButtpnClick)
                    {
                        StartMenuScreen.gameObject.SetActive(false);
                        settingsScreen.gameObject.SetActive(true);


                        //Sound
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }

                        //Sound
                        pS.sfxSounds[0].mute = false;

						//Music
						pS.sfxSounds[23].mute = false;
						pS.sfxSounds[24].mute = false;
						pS.sfxSounds[25].mute = false;
                    }

                    if (hit.transform == shareButtonClick)
                    {

                        //Sound
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(1);
                        }
                        // Skipped in the editor. On a device it gets UnityPlayer.currentActivity
                        // and calls its ShareApp method with the FLAG int, so the activity class
                        // needs a ShareApp method that takes an int. The using blocks release both
                        // Java references afterwards.
                        if (!UnityEngine.Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jo.Call("ShareApp", PlayerPrefs.GetInt("FLAG", 0));
                                }
                            }
                        }

                    }

                    // Uses the same Android bridge to call OpenURL with the URL chosen by
                    // setFunFact. Unlike the other two buttons, this tap makes no PustiZvuk call.
                    if (hit.transform == moreInfo)
                    {
                        if (!UnityEngine.Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jo.Call("OpenURL", URL);
                                }
                            }

                        }

                    }

                }
            }
        }

    }
}
