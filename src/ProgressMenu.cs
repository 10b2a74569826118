/*
 * Drives the rank-progress screen. It scrolls a column of rank buttons from the stored current
 * rank to a newly earned one, then pulses the reached rank's icon and unlocks its achievement. It
 * also handles clicks for play, back, shop and spending a save. OnEnable reads the ranks, save
 * count and flags from PlayerPrefs, with rank keys suffixed by the language string so each
 * language keeps separate progress, and lays the column out. Update runs the scroll (NextRank) and
 * then the pulse (FinishedAnimation), using animationRank and finishIt as a two-stage switch.
 * Screen changes are reported through static flags on SystemExitAndroid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProgressMenu : MonoBehaviour
{

	/// <summary>
	/// Turned on at the start of OnEnable and off either at once or after the delayed high-score
	/// step; while active and hit first by the click ray, it matches none of the buttons tested in
	/// Update.
	/// </summary>
	public Transform hiddenCollider;
	public Transform playButton;
	public Transform backButton;
	public Transform shopButton;
	/// <summary>
	/// rankSaveButton, saveIcons and currentRankIcon are parallel arrays indexed by rank, so Blur,
	/// Current and NotCurrent need all three to be at least currentRankIcon.Length long.
	/// </summary>
	public Transform[] rankSaveButton;
	public Transform[] saveIcons;
	public Transform saveClick;
	public Transform[] currentRankIcon;
	public Transform gameLayout;
	public Transform startMenuLayout;
	public Transform progressLayout;
    public Transform shopScreen;
    public Transform alreadySavedDialog;
    public Transform doULikeDialog;
    public Transform saveButtonsHolder;
    public Transform saveDialog;
    /// <summary>
    /// Written in OnEnable, while SaveProgress writes savesText; both show the save count as "x"
    /// followed by the number.
    /// </summary>
    public TextMesh noOfSaves;
    public Transform notEnoughSavesDialog;
    public Transform shopBack;
    /// <summary>
    /// In-memory copy of the "NOS" PlayerPrefs value, loaded with a default of 1 and decremented
    /// once per successful save.
    /// </summary>
    int count_saves;
    public Transform ShopSaveDialog;
    /// <summary>
    /// Set when the column must scroll between ranks; Update calls NextRank each frame while it is
    /// true.
    /// </summary>
    bool animationRank = false;
    /// <summary>
    /// new_rank is the rank reached in play, current_rank is the one the column shows, and
    /// saved_rank is -1 when no save is held.
    /// </summary>
    int current_rank;
    int new_rank;
    int saved_rank;
    /// <summary>
    /// Row index for the column's starting position: current_rank - 1 clamped to 0..12, so ranks 0
    /// and 1 share row 0.
    /// </summary>
    int iLikeToMoveIt;
    /// <summary>
    /// Signed number of 1.7-unit rows the column scrolls; negative when moving up in rank, so y
    /// decreases.
    /// </summary>
    int previous;
    /// <summary>
    /// timeToMove counts down the 1.2 s scroll and temp holds the value it is reset to;
    /// timeToFinish and tempFinish do the same for the 0.5 s pulse.
    /// </summary>
    float timeToMove = 1.2f;
    float temp = 1.2f;
    float timeToFinish = 0.5f;
    float tempFinish = 0.5f;
    /// <summary>
    /// Running y of the column during the scroll, advanced by the same step that is written to the
    /// transform.
    /// </summary>
    float startY;
    public TextMesh savesText;


    public PlaySounds pS;

    public Transform saveText;
    public Transform playText;

    public TextMesh gameSavedText;

    public Animator anim;
    public Animator anim1;


    void Start()
    {
        
       
    }
    /// <summary>
    /// Maps rank 0..15 to a fixed label string; any other value falls back to the rank 0 label.
    /// </summary>
    string returnRankForFlurry(int arg)
    {
        switch (arg)
        {
            case 0:
                return "Ameba";
            case 1:
                return "Crv";
            case 2:
                return "Pacov";
            case 3:
                return "Macka";
            case 4:
                return "Pas";
            case 5:
                return "Lama";
            case 6:
                return "Gorila";
            case 7:
                return "Neandertalac";
            case 8:
                return "Covek";
            case 9:
                return "Streber";
            case 10:
                return "Filozofer";
            case 11:
                return "Naucnik";
            case 12:
                return "Genije";
            case 13:
                return "Kiborg";
            case 14:
                return "Mozak";
            case 15:
                return "Vanzemaljac";
        }
        return "Ameba";
    }
    /// <summary>
    /// Rebuilds the screen each time it is shown; the order matters because Blur dims every rank
    /// before Current relights one, and the ranks must be loaded before the scroll values are
    /// derived.
    /// </summary>
    void OnEnable()
    {
        // One-shot static requests from elsewhere start the blink animations and are cleared here,
        // so they only fire for a single showing.
        if (SystemExitAndroid.blinkSave)
        {
            anim.SetBool("blinkTwice", true);
            SystemExitAndroid.blinkSave = false;
        }
        if (SystemExitAndroid.blinkBalance)
        {
            anim1.SetBool("extraSave", true);
            SystemExitAndroid.blinkBalance = false;
        }


        // Child 1 of a rank icon is the highlight turned on once a rank is reached; it starts
        // hidden and is shown only by the jump branch below or by NextRank.
        for (int i=0;i<currentRankIcon.Length;i++)
        {
            currentRankIcon[i].GetChild(1).gameObject.SetActive(false);
        }


        // Save and play labels get a larger left offset for two language values and the default
        // offset for all others.
        if (PlayerPrefs.GetString("language", "Engleski") == "Ruski" || PlayerPrefs.GetString("language", "Engleski") == "Nemacki")
        {
            saveText.localPosition = new Vector3(-0.469f, 0, 0);
            playText.localPosition = new Vector3(-0.469f, 0, 0);
        }
        else
        {
            saveText.localPosition = new Vector3(-0.347f, 0, 0);
            playText.localPosition = new Vector3(-0.347f, 0, 0);
        }

        Blur();

        // Defaults give rank 0 for current and new and -1 (no save) for saved.
        current_rank = PlayerPrefs.GetInt("currentRank"+ PlayerPrefs.GetString("language", "Engleski"), 0);
        new_rank = PlayerPrefs.GetInt("newRank" + PlayerPrefs.GetString("language", "Engleski"), 0);
        saved_rank = PlayerPrefs.GetInt("savedRank" + PlayerPrefs.GetString("language", "Engleski"),-1);

        // "CHL" forces the save icons to be rebuilt so only the stored saved rank is shown; the
        // flag is then cleared.
        if (PlayerPrefs.GetInt("CHL", 0) == 1)
        {
            for (int i = 0; i < saveIcons.Length; i++)
            {
                saveIcons[i].gameObject.SetActive(false);
            }
            if (saved_rank != -1)
            {
                saveIcons[saved_rank].gameObject.SetActive(true);
            }
            PlayerPrefs.SetInt("CHL",0);

        }
        // Re-arms the one-time reach sound for this showing.
        pustizvuk = true;
        count_saves = PlayerPrefs.GetInt("NOS",1);
        noOfSaves.text = "x" + count_saves;
        Debug.Log("<color=red>current:</color> " + current_rank);
        Debug.Log("<color=red>new:</color> " + new_rank);
        Debug.Log("<color=red>saved:</color> " + saved_rank);
        // With "newTry" set, play restarts from the saved rank, so new_rank takes saved_rank and
        // is persisted, and that rank's save icon is hidden.
        if(PlayerPrefs.GetInt("newTry", 0) == 1)
        {
            new_rank = saved_rank;
            PlayerPrefs.SetInt("newRank" + PlayerPrefs.GetString("language", "Engleski"), new_rank);
            saveIcons[new_rank].gameObject.SetActive(false);
        }

        // Ranks above 13 are clamped to 13, matching the last row. Example: current 3 and new 5
        // give previous = 3 - 5 = -2.
        previous = Mathf.Min(current_rank, 13) - Mathf.Min(new_rank, 13);
        if (current_rank <= 1)
        {
            iLikeToMoveIt = 0;
        }
        else if (current_rank >= 13)
        {
            iLikeToMoveIt = 12;
        }
        else
        {
            iLikeToMoveIt = current_rank - 1;
        }

        // On a retry that ends on the same rank, the save counts as spent: saved_rank is cleared
        // in memory and "UI" is reset so the icon is not reshown below.
        if (new_rank == current_rank && PlayerPrefs.GetInt("newTry", 0)==1)
        {
            saved_rank = -1;
            PlayerPrefs.SetInt("UI",0);
        }

        Current(current_rank);
        Debug.Log("VSADA" + PlayerPrefs.GetInt("UI", 0));
        // Each row is 1.7 units apart from 10.15. Example: current 5 gives iLikeToMoveIt 4, so y =
        // 10.15 - 6.8 = 3.35.
        saveButtonsHolder.localPosition = new Vector3(0,10.15f - 1.7f*(iLikeToMoveIt),0);
        startY = saveButtonsHolder.localPosition.y;
        // Upward moves that land on ranks 2..13 are scrolled; upward moves to 0/1 or 14 and above
        // take the immediate branch.
        if (new_rank > current_rank && new_rank >1 && new_rank < 14)
        {
            animationRank = true;

        }
        else if (new_rank > current_rank)
        {
            if(new_rank <= 1 || new_rank >= 14)
            {

                // Immediate rank change: relight the new rank, persist it, start the pulse,
                // rebuild the save icons and play the reach sound now, clearing pustizvuk so
                // FinishedAnimation does not play it again.
                NotCurrent(current_rank);
                current_rank = new_rank;
                Current(current_rank);
                PlayerPrefs.SetInt("currentRank" + PlayerPrefs.GetString("language", "Engleski"), current_rank);
                finishIt = true;
                for (int i = 0; i < saveIcons.Length; i++)
                {
                    saveIcons[i].gameObject.SetActive(false);
                }
                if (saved_rank != -1 && PlayerPrefs.GetInt("newTry", 0) != 1)
                {
                    saveIcons[saved_rank].gameObject.SetActive(true);
                }
                Debug.Log("OVDE");
                currentRankIcon[current_rank].GetChild(1).gameObject.SetActive(true);
                if (PlayerPrefs.GetString("sound", "True") == "True")
                {
                    pS.PustiZvukSaKasnjenjem(15, 0.1f);
                    pustizvuk = false;
                }
                if (PlayerPrefs.GetInt("newTry", 0) == 1)
                {
                    saved_rank = -1;
                    PlayerPrefs.SetInt("UI", 0);
                }
            }
        }
        // Downward moves always scroll. Dropping to 0 adds one extra row up, because rank 0 shares
        // the top row with rank 1. Example: current 3, new 0 gives previous 3 - 1 = 2, moving y
        // from 6.75 up by 3.4 to 10.15.
        if(new_rank < current_rank)
        {
            if(new_rank == 0)
            {
                previous = previous-1;
            }
            animationRank = true;
        }


        hiddenCollider.gameObject.SetActive(true);
        highScore = PlayerPrefs.GetInt("HighScore" + PlayerPrefs.GetString("language", "Engleski"),0);
        // A new personal record is offered only at ranks 4, 7, 10 and 13 when the stored high
        // score for this language is lower; the collider stays on until the delayed step ends.
        if((new_rank==4 || new_rank==7 || new_rank==10 || new_rank==13) && highScore < new_rank)
        {
            StartCoroutine(odloziNovi());
        }
        else
        {
            hiddenCollider.gameObject.SetActive(false);
        }

        // "UI" set to 1 requests that the saved rank's icon be shown once; the flag is then
        // cleared.
        if (PlayerPrefs.GetInt("UI", 0) == 1)
        {
            saveIcons[saved_rank].gameObject.SetActive(true);
            PlayerPrefs.SetInt("UI", 0);
        }
        Debug.Log("<color=blue>current:</color> " + current_rank);
        Debug.Log("<color=blue>new:</color> " + new_rank);
        Debug.Log("<color=blue>saved:</color> " + saved_rank);

    }
    public Achievements ach;
    public GPlaySkripta gPS;
    public Transform hightScoreLayout;
    /// <summary>
    /// Per-language high score loaded in OnEnable and raised in odloziNovi.
    /// </summary>
    int highScore;
    /// <summary>
    /// Waits 4 seconds so the scroll and pulse can play first, reports an event to the Android
    /// activity outside the editor, then stores new_rank as the high score and opens the high-score
    /// layout.
    /// </summary>
    IEnumerator odloziNovi()
    {
        yield return new WaitForSeconds(4);
        Debug.Log("FLURRY------->_PersonalRecord_PrviPrikazan_EkranRangiranje");
        if (!Application.isEditor)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj_Activity.Call("FlrryFromUnity", "_PersonalRecord_PrviPrikazan_EkranRangiranje");
                }
            }
        }

 
            highScore = new_rank;
            PlayerPrefs.SetInt("HighScore" + PlayerPrefs.GetString("language", "Engleski"), highScore);
            hightScoreLayout.gameObject.SetActive(true);
        // Swaps the screen flags and drops the click blocker only after the layout is open.
        SystemExitAndroid.showedScreenOrDialog[1] = false;
        SystemExitAndroid.showedScreenOrDialog[13] = true;
        hiddenCollider.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlocks achievement id - 1 for ids 1..15; rank 0 and values outside that range unlock
    /// nothing.
    /// </summary>
    void setUpAchievement(int id)
    {
        if (id == 1)
        {
            gPS.OtkljucajAch(0);
        }
        else if (id == 2)
        {
            gPS.OtkljucajAch(1);
        }
        else if (id == 3)
        {
            gPS.OtkljucajAch(2);
        }
        else if (id == 4)
        {
            gPS.OtkljucajAch(3);
        }
        else if (id == 5)
        {
            gPS.OtkljucajAch(4);
        }
        else if (id == 6)
        {
            gPS.OtkljucajAch(5);
        }
        else if (id == 7)
        {
            gPS.OtkljucajAch(6);
        }
        else if (id == 8)
        {
            gPS.OtkljucajAch(7);
        }
        else if (id == 9)
        {
            gPS.OtkljucajAch(8);
        }
        else if (id == 10)
        {
            gPS.OtkljucajAch(9);
        }
        else if (id == 11)
        {
            gPS.OtkljucajAch(10);
        }
        else if (id == 12)
        {
            gPS.OtkljucajAch(11);
        }
        else if (id == 13)
        {
            gPS.OtkljucajAch(12);
        }
        else if (id == 14)
        {
            gPS.OtkljucajAch(13);
        }
        else if (id == 15)
        {
            gPS.OtkljucajAch(14);
        }
    }

    /// <summary>
    /// Called every frame while animationRank is set. It moves the column by 1.7 × previous ×
    /// deltaTime / 1.2, so over 1.2 s the total is about 1.7 × previous. Once time runs out it
    /// commits the new rank.
    /// </summary>
    void NextRank()
    {
        if (timeToMove > 0)
        {
            saveButtonsHolder.localPosition = new Vector3(0, startY+ (1.7f*previous*Time.deltaTime/temp), 0);
            startY = startY + (1.7f * previous * Time.deltaTime / temp);
            timeToMove -= Time.deltaTime;
        }
        else
        {
            // Snaps to the exact resting position once time runs out, because the sum of frame
            // steps never lands precisely on it. Ranks 0 and 1 share the top position (10.15), and
            // ranks 13 and above the bottom one, matching how OnEnable clamps iLikeToMoveIt.
            if(new_rank < 2)
            {
                saveButtonsHolder.localPosition = new Vector3(0, 10.15f, 0);
            }
            else
            {
                // Same row formula as OnEnable, written with new_rank. Example: new 5 gives 10.15
                // - 1.7 × 4 = 3.35.
                saveButtonsHolder.localPosition = new Vector3(0, 10.15f -1.7f*Mathf.Min(new_rank-1, 12), 0);
            }

            // Ends the scroll, moves the full-alpha styling to the new rank, persists it and hands
            // over to the pulse by setting finishIt; timeToMove is reset for the next scroll.
            animationRank = false;
            NotCurrent(current_rank);
            current_rank = new_rank;
            Current(current_rank);
            PlayerPrefs.SetInt("currentRank"+ PlayerPrefs.GetString("language", "Engleski"), current_rank);
            timeToMove = temp;
            finishIt = true;
            currentRankIcon[current_rank].GetChild(1).gameObject.SetActive(true);

            // A retry that reached its rank consumes the save, as in OnEnable.
            if (PlayerPrefs.GetInt("newTry", 0) == 1)
            {
                saved_rank = -1;
                PlayerPrefs.SetInt("UI", 0);
            }
        }

    }
    /// <summary>
    /// Guards the reach sound in FinishedAnimation so it plays once per showing; OnEnable sets it
    /// and the immediate branch clears it after playing it there.
    /// </summary>
    bool pustizvuk = true;
    /// <summary>
    /// Called every frame while finishIt is set. It grows the current rank icon by 0.01 per frame
    /// for 0.5 s, then sets it to scale 1.5, stops, and unlocks the achievement for that rank.
    /// </summary>
    public void FinishedAnimation()
    {
        if (timeToFinish > 0)
        {
     
            timeToFinish -= Time.deltaTime;
            currentRankIcon[current_rank].localScale = new Vector3(currentRankIcon[current_rank].localScale.x + 0.01f, currentRankIcon[current_rank].localScale.y + 0.01f, 1.1f);
        }
        else
        {
            // Resets the countdown so a later pulse lasts the full 0.5 s again.
            timeToFinish = tempFinish;
            currentRankIcon[current_rank].localScale = new Vector3(1.5f,1.5f,1);
            finishIt = false;
            setUpAchievement(current_rank);
        }

        // Rebuilt on every pulse frame: all save icons are hidden and only saved_rank's is shown,
        // except during a retry.
        for (int i = 0; i < saveIcons.Length; i++)
        {
            saveIcons[i].gameObject.SetActive(false);
        }
        if (saved_rank != -1 && PlayerPrefs.GetInt("newTry", 0) != 1)
        {
            saveIcons[saved_rank].gameObject.SetActive(true);
        }
        if (pustizvuk)
        {
           
            if (PlayerPrefs.GetString("sound", "True") == "True")
            {
                pS.PustiZvukSaKasnjenjem(15, 0.1f);
            }
            pustizvuk = false;
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        if (animationRank)
        {
            NextRank();
        }
        // The pulse runs in the same frame that NextRank sets finishIt, so the stages chain
        // without a gap.
        if (finishIt)
        {
            FinishedAnimation();
        }
        
        // On press, remembers what the ray hit and its world position; tempTransform is nulled
        // first so a press on empty space cannot match a later release.
        if (Input.GetMouseButtonDown(0))
        {
            tempTransform = null;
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

            // A click counts only when press and release hit the same transform.
            if (Physics.Raycast(ray, out hit) && hit.transform == tempTransform)
            {
                tempV3up = new Vector3(hit.transform.position.x, hit.transform.position.y, hit.transform.position.z);
                for (int i = 0; i < rankSaveButton.Length; i++)
                {
                    // The position check drops clicks on rank buttons whose position changed
                    // between press and release, such as during a scroll; Unity's Vector3 equality
                    // allows a tiny tolerance.
                    if (hit.transform == rankSaveButton[i] && tempV3down == tempV3up)
                    {

                        // Tapping the current rank acts like play; any other rank only plays the
                        // second sound.
                        if (current_rank == i)
                        {
                            Debug.Log("UGA UGA BUGA BUGA VUGA!!!");
                            if (PlayerPrefs.GetString("sound", "True") == "True")
                            {
                                pS.PustiZvuk(1);
                            }
                            ultimatePlayButton();
                        }
                        else
                        {
                            Debug.Log("GUGA MUGA ZUGA FUGA FUGA!!!");
                            if (PlayerPrefs.GetString("sound", "True") == "True")
                            {
                                pS.PustiZvuk(2);
                            }
                        }


                    }
                }
                // Back returns to the start menu, hides the highlight, swaps the screen flags and
                // stops both blink animations.
                if (hit.transform == backButton)
                {
                    currentRankIcon[current_rank].GetChild(1).gameObject.SetActive(false);
                    if (PlayerPrefs.GetString("sound", "True") == "True")
                    {
                        pS.PustiZvuk(1);
                    }
                    SystemExitAndroid.showedScreenOrDialog[1] = false;
                    SystemExitAndroid.showedScreenOrDialog[0] = true;
                    startMenuLayout.gameObject.SetActive(true);
                    progressLayout.gameObject.SetActive(false);
                    anim.SetBool("blinkTwice", false);
                    anim1.SetBool("extraSave", false);
                }

                if (hit.transform == playButton)
                {
                    anim.SetBool("blinkTwice", false);
                    anim1.SetBool("extraSave", false);
                    ultimatePlayButton();
                }

                if (hit.transform == shopButton)
                {
                    anim.SetBool("blinkTwice", false);
                    anim1.SetBool("extraSave", false);
                    if (PlayerPrefs.GetString("sound", "True") == "True")
                    {
                        pS.PustiZvuk(1);
                    }
                    currentRankIcon[current_rank].GetChild(1).gameObject.SetActive(false);
                    // The shop opens only when SystemExitAndroid.shopOnline is set; the progress
                    // screen is hidden and shopFromProgress records where to return.
                    if (SystemExitAndroid.shopOnline)
                    {
                        Debug.Log("FLURRY-------> _Shop_EkranRangijranje");
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    obj_Activity.Call("FlrryFromUnity", "_Shop_EkranRangijranje");
                                }
                            }
                        }

                        SystemExitAndroid.shopFromProgress = true;
                        SystemExitAndroid.showedScreenOrDialog[4] = true;
                        SystemExitAndroid.showedScreenOrDialog[1] = false;
                        ShopSaveDialog.gameObject.SetActive(false);
                        progressLayout.gameObject.SetActive(false);
                        shopBack.gameObject.SetActive(true);
                        shopScreen.gameObject.SetActive(true);
                    }
                    else
                    {
                        // Offline: asks the Android activity to show its no-connection message and
                        // closes the first-save shop dialog if it is open.
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    obj_Activity.Call("noInternetConnection");
                                }
                            }
                        }
                        if (PlayerPrefs.GetString("sound", "True") == "True")
                        {
                            pS.PustiZvuk(2);
                        }
                        if(ShopSaveDialog.gameObject.activeInHierarchy)
                        {
                            ShopSaveDialog.gameObject.SetActive(false);
                            SystemExitAndroid.showedScreenOrDialog[1] = true;
                        }
                       
                       
                    }
                }

                // Reports an event to the Android activity, tries to spend a save, and hides the
                // highlight.
                if (hit.transform == saveClick)
                {
                    anim.SetBool("blinkTwice", false);
                    anim1.SetBool("extraSave", false);
                    Debug.Log("FLURRY-------> _Save_EkranRangijranje");
                    if (!Application.isEditor)
                    {
                        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                        {
                            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                obj_Activity.Call("FlrryFromUnity", "_Save_EkranRangijranje");
                            }
                        }
                    }
                    SaveProgress();
                    currentRankIcon[current_rank].GetChild(1).gameObject.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// Decides between starting play and first offering a save.
    /// </summary>
    public void ultimatePlayButton()
    {
        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            pS.PustiZvuk(1);
        }
        currentRankIcon[current_rank].GetChild(1).gameObject.SetActive(false);
        // && binds tighter than ||, so play starts at once for odd ranks above 1, rank 0, any held
        // save, or when continuePlayFlow is set. Example: rank 4 with no save shows the save
        // dialog; pressing play again then starts the game, because continuePlayFlow is now true.
        if ((current_rank % 2)!=0 && current_rank > 1 || current_rank == 0 || saved_rank != -1 || SystemExitAndroid.continuePlayFlow)
        {
            playGame();
            SystemExitAndroid.showedScreenOrDialog[1] = false;
            SystemExitAndroid.showedScreenOrDialog[2] = true;
            gameLayout.gameObject.SetActive(true);
            progressLayout.gameObject.SetActive(false);
        }
        else
        {
            SystemExitAndroid.continuePlayFlow = true;
            SystemExitAndroid.showedScreenOrDialog[1] = false;
            SystemExitAndroid.showedScreenOrDialog[15] = true;
            saveDialog.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Spends one save on the current rank. Rank 0 cannot be saved and only plays the second sound.
    /// The branch order decides between the out-of-saves dialog, a new save, the already-saved
    /// dialog and a last out-of-saves case.
    /// </summary>
    public void SaveProgress()
    {
        if (current_rank > 0)
        {

            Debug.Log("SAVE "+saved_rank);
            // With zero saves, any state other than holding a save on this very rank opens the
            // out-of-saves dialog.
            if (count_saves == 0 && saved_rank == -1 || count_saves == 0 && saved_rank != current_rank)
            {
                Debug.Log("FLURRY-------> _NoMoreSaves_DijalogUcitan");
                if (PlayerPrefs.GetString("sound", "True") == "True")
                {
                    pS.PustiZvuk(2);
                }
                if (!Application.isEditor)
                {
                    using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            obj_Activity.Call("FlrryFromUnity", "_NoMoreSaves_DijalogUcitan");
                        }
                    }
                }
                notEnoughSavesDialog.gameObject.SetActive(true);
                SystemExitAndroid.showedScreenOrDialog[1] = false;
                SystemExitAndroid.showedScreenOrDialog[16] = true;
            }
            else if (count_saves > 0 && !saveIcons[current_rank].gameObject.activeInHierarchy)
            {
                // New save: reached with saves left while this rank's save icon is hidden.
                if (PlayerPrefs.GetString("sound", "True") == "True")
                {
                    pS.PustiZvuk(1);
                }
                // The shop-save dialog is shown only on the first save ever, tracked by "SS", and
                // only when the shop is online.
                if (PlayerPrefs.GetInt("SS",0)==0 && SystemExitAndroid.shopOnline)
                {
                    PlayerPrefs.SetInt("SS", 1);
                    ShopSaveDialog.gameObject.SetActive(true);
                    SystemExitAndroid.showedScreenOrDialog[1] = false;
                }

                // Only one rank holds a save: all icons are hidden before the current one is
                // shown, and savedRank is overwritten.
                for (int i = 0; i < saveIcons.Length; i++)
                {
                    saveIcons[i].gameObject.SetActive(false);
                }

                saveIcons[current_rank].gameObject.SetActive(true);
                saved_rank = current_rank;
                PlayerPrefs.SetInt("savedRank" + PlayerPrefs.GetString("language", "Engleski"), current_rank);
                // Example: 3 saves become 2, written to the label and to "NOS".
                count_saves = count_saves - 1;
                savesText.text = "x" + count_saves.ToString();
                PlayerPrefs.SetInt("NOS", count_saves);
                // Saving during a retry ends the retry and persists the current rank.
                if (PlayerPrefs.GetInt("newTry", 0) == 1)
                {
                    PlayerPrefs.SetInt("newTry",0);
                    PlayerPrefs.SetInt("currentRank" + PlayerPrefs.GetString("language", "Engleski"), current_rank);
                }
                if (!Application.isEditor)
                {
                    using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            obj_Activity.Call("SaveToast",gameSavedText.text);
                        }
                    }
                }
            }
            else if (count_saves > 0 && saveIcons[current_rank].gameObject.activeInHierarchy || saved_rank != -1)
            {
                // Reached when this rank's icon is already shown, or when a save is held; with
                // zero saves that means the save is on this rank.
                if (PlayerPrefs.GetString("sound", "True") == "True")
                {
                    pS.PustiZvuk(1);
                }
                SystemExitAndroid.showedScreenOrDialog[1] = false;
                SystemExitAndroid.showedScreenOrDialog[17] = true;
                alreadySavedDialog.gameObject.SetActive(true);
            }
            else
            {
                // By the branches above, this is reached only when count_saves is below zero; it
                // also clears continuePlayFlow.
                if (PlayerPrefs.GetString("sound", "True") == "True")
                {
                    pS.PustiZvuk(2);
                }
                SystemExitAndroid.continuePlayFlow = false;
                Debug.Log("FLURRY-------> _NoMoreSaves_DijalogUcitan");
                if (!Application.isEditor)
                {
                    using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            obj_Activity.Call("FlrryFromUnity", "_NoMoreSaves_DijalogUcitan");
                        }
                    }
                }
                SystemExitAndroid.showedScreenOrDialog[1] = false;
                SystemExitAndroid.showedScreenOrDialog[16] = true;
                notEnoughSavesDialog.gameObject.SetActive(true);
            }

        }
        else
        {
            if (PlayerPrefs.GetString("sound", "True") == "True")
            {
                pS.PustiZvuk(2);
            }
        }
    }

    /// <summary>
    /// On a retry, starting play clears the stored save and the retry flag in PlayerPrefs.
    /// </summary>
    public void playGame()
    {
        if (PlayerPrefs.GetInt("newTry", 0) == 1)
        {
            PlayerPrefs.SetInt("savedRank" + PlayerPrefs.GetString("language", "Engleski"), -1);
            PlayerPrefs.SetInt("newTry", 0);
        }
    }
    /// <summary>
    /// Switches Update into the icon pulse.
    /// </summary>
    bool finishIt = false;
    Transform tempTransform;
    /// <summary>
    /// World positions of the hit object at press and release, compared for rank-button clicks.
    /// </summary>
    Vector3 tempV3down, tempV3up;

    /// <summary>
    /// Dims every rank to half alpha and shows each icon's child 0 overlay; Current later relights
    /// a single rank.
    /// </summary>
    void Blur()
    {
        for (int i = 0; i < currentRankIcon.Length; i++)
        {
            rankSaveButton[i].gameObject.SetActive(true);
            Color temp = rankSaveButton[i].GetChild(0).GetComponent<TextMesh>().color;
            temp.a = 0.5f;
            rankSaveButton[i].GetChild(0).GetComponent<TextMesh>().color = temp;

            currentRankIcon[i].GetChild(0).gameObject.SetActive(true);
            // Both arrow sprites under child 1 get the first one's full color, not only its alpha.
            temp = rankSaveButton[i].GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color;
            temp.a = 0.5f;
            rankSaveButton[i].GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = temp;
            rankSaveButton[i].GetChild(1).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().color = temp;


            temp = currentRankIcon[i].GetComponent<SpriteRenderer>().color;
            temp.a = 0.5f;
            currentRankIcon[i].GetComponent<SpriteRenderer>().color = temp;


            temp = saveIcons[i].GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color;
            temp.a = 0.5f;
            saveIcons[i].GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = temp;

            // The child 2 sprite is given the child 0 sprite's color, including its RGB.
            saveIcons[i].GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().color = temp;
        }
    }
    /// <summary>
    /// Full-alpha counterpart of NotCurrent for one rank; it also hides the icon's child 0 overlay.
    /// </summary>
    void Current(int i)
    {

        rankSaveButton[i].gameObject.SetActive(true);
        Color temp = rankSaveButton[i].GetChild(0).GetComponent<TextMesh>().color;
        temp.a = 1f;
        rankSaveButton[i].GetChild(0).GetComponent<TextMesh>().color = temp;
        currentRankIcon[i].GetChild(0).gameObject.SetActive(false);
        temp = rankSaveButton[i].GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color;
        temp.a = 1f;
        rankSaveButton[i].GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = temp;
        rankSaveButton[i].GetChild(1).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().color = temp;


        temp = currentRankIcon[i].GetComponent<SpriteRenderer>().color;
        temp.a = 1f;
        currentRankIcon[i].GetComponent<SpriteRenderer>().color = temp;


        temp = saveIcons[i].GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color;
        temp.a = 1f;
        saveIcons[i].GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = temp;

        saveIcons[i].GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().color = temp;
    }
    /// <summary>
    /// Half-alpha styling for one rank, the same steps Blur applies to every rank; it is used on
    /// the old rank before Current styles the new one.
    /// </summary>
    void NotCurrent(int i)
    {
        rankSaveButton[i].gameObject.SetActive(true);
        Color temp = rankSaveButton[i].GetChild(0).GetComponent<TextMesh>().color;
        temp.a = 0.5f;
        rankSaveButton[i].GetChild(0).GetComponent<TextMesh>().color = temp;

        currentRankIcon[i].GetChild(0).gameObject.SetActive(true);
        temp = rankSaveButton[i].GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color;
        temp.a = 0.5f;
        rankSaveButton[i].GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = temp;
        rankSaveButton[i].GetChild(1).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().color = temp;


        temp = currentRankIcon[i].GetComponent<SpriteRenderer>().color;
        temp.a = 0.5f;
        currentRankIcon[i].GetComponent<SpriteRenderer>().color = temp;


        temp = saveIcons[i].GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color;
        temp.a = 0.5f;
        saveIcons[i].GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = temp;

        saveIcons[i].GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().color = temp;
    }





}
