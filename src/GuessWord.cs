/*
 * Runs one timed round of a letter-guessing game: each wrong letter reveals more body parts of a
 * figure, and each right letter uncovers the matching positions of a hidden word. OnEnable reads
 * stored preferences, sets the difficulty from the stored rank and resets the round. Update turns
 * mouse input into raycasts: a short tap on a letter tile is checked against
 * AddLetterPrefabs.contentToLoadFromXml, and a one-second hold on certain letters opens a popup of
 * extra letters. Update also counts down timeLeft and ends the round on timeout or when trys
 * reaches numberOfTrys. A win runs GuessedCirrectly, which raises the rank and updates counters,
 * grade and score; a loss runs GuessedWrong, which resets rank, streak and counters. State is kept
 * in PlayerPrefs and in static fields shared with other classes, such as gameInProgress and
 * extraTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Text;

/// <summary>
/// Every Transform, renderer and script field below is dereferenced without null checks, so each
/// must be assigned for the methods that use it to run.
/// </summary>
public class GuessWord : MonoBehaviour
{
    public Transform wonLostLayout;
    public Transform gameLayout;
    public Transform hightScoreLayout;
    public Transform endSessionDialog;

    /// <summary>
    /// Misses allowed before the round is lost; setStartParams replaces any Inspector value with 8,
    /// 6 or 4, depending on difficulty.
    /// </summary>
    public int numberOfTrys;

    public Transform gameFinished;

    public Transform LettersParentObject;
    public Transform ExtraLetters;
    /// <summary>
    /// Figure parts shown by DrawBodyPartOfHangedMan in numbered order; all eight are hidden at
    /// round start.
    /// </summary>
    public Transform bodyPartNo1, bodyPartNo2, bodyPartNo3, bodyPartNo4, bodyPartNo5, bodyPartNo6, bodyPartNo7, bodyPartNo8;
    /// <summary>
    /// All eight are shown at round start and hidden together on the last allowed miss.
    /// </summary>
    public Transform eye0, eye1, eye2, eye3, eye4, eye5, eye6, eye7;
    /// <summary>
    /// Round length in seconds; setStartParams copies it into timeLeft.
    /// </summary>
    public float timer;
    public Transform backButton;

    public SetRandomCharacterMainScreen sRCMS;

    public SpriteRenderer gradationHolder;
    /// <summary>
    /// SetGradations uses these indices: 5 for a five-win streak; 2, 3 and 0 for flawless medium,
    /// flawless hard and fast flawless rounds; 1 for fast rounds with misses; 4 otherwise. The
    /// array therefore needs at least six entries.
    /// </summary>
    public Sprite[] gradationSprites;

    /// <summary>
    /// Set while the hidden word is scanned for the tapped letter and cleared after each tap, so it
    /// only reports whether the current tap matched.
    /// </summary>
    private bool guessedLetter = false;
    /// <summary>
    /// Misses this round. After a loss it is also pushed one past numberOfTrys, so the loss block
    /// in Update runs only once.
    /// </summary>
    private int trys = 0;
    /// <summary>
    /// Number of word positions uncovered so far; a win is detected when it equals
    /// AddLetterPrefabs.numberOfCorrectLetters.
    /// </summary>
    private int guessedCorrectly = 0;
    /// <summary>
    /// Rank for the current language, read in setStartParams; it sets the difficulty and rises by
    /// one on a win.
    /// </summary>
    private int currentRank = 0;

    /// <summary>
    /// Seconds remaining. Update counts it down only while gameInProgress is true, and it also
    /// feeds the score and the grade.
    /// </summary>
    private float timeLeft = 0;

    /// <summary>
    /// Static, so other scripts can read or clear it; while it is false, Update ignores taps and
    /// stops the countdown.
    /// </summary>
    public static bool gameInProgress;

    /// <summary>
    /// Holds easy, medium or hard; every difficulty branch compares against these exact strings.
    /// </summary>
    private string easyMediumHard;

    public Transform mediumDialog;
    public Transform hardDialog;

    public PlaySounds pS;
    public Transform specialCharactersDialog;

    /// <summary>
    /// Consecutive wins, loaded from the WS key and stored back after each win.
    /// </summary>
    private int winStreek = 0;
    /// <summary>
    /// Index read from the FLAG key; it selects which letter tiles open the extra-letters popup on
    /// a long press.
    /// </summary>
    int languageID;
    /// <summary>
    /// Object hit when the button went down; a release counts as a tap only if it hits the same
    /// object.
    /// </summary>
    Transform tempTransform;
    /// <summary>
    /// startTime accumulates hold time on qualifying letters; endTime is the one-second threshold
    /// that makes a press a long press.
    /// </summary>
    float startTime = 0, endTime = 1;

    /// <summary>
    /// Stays true until the last-ten-seconds sound has played once this round.
    /// </summary>
    bool timerLastTen = true;
    public Transform moreLetters;
    public Transform blur;
    /// <summary>
    /// Marks that the extra-letters popup is open, so a continued hold does not reopen it every
    /// frame.
    /// </summary>
    bool vibrateBool = false;

    /// <summary>
    /// Static handle to the long-pressed letter tile; it is set just before the popup becomes
    /// active.
    /// </summary>
    public static Transform extraTransform;

    public Transform won;
    public Transform lost;
    public GPlaySkripta gPS;
    public Transform finishedDialog;
    public Transform loseFinishedDialog;

    void Start()
    {
    }
    public TextMesh timerTextMesh;
    /// <summary>
    /// Runs each time the game screen is enabled, so every activation starts a fresh round. The
    /// streak and language are reloaded first, then setStartParams resets the round state and
    /// fireBaseCounter records one more game.
    /// </summary>
    void OnEnable()
    {
        SystemExitAndroid.continuePlayFlow = false;
        vibrateBool = false;
        timerLastTen = true;
        winStreek = PlayerPrefs.GetInt("WS", 0);

        languageID = PlayerPrefs.GetInt("FLAG", 0);
        moreLetters.gameObject.SetActive(false);
        blur.gameObject.SetActive(false);
        setStartParams();

        fireBaseCounter();
    }

    /// <summary>
    /// Counts games in the FBC key. Outside the editor, selected counts are passed to the
    /// activity's FirebaseFromUnity method as the language name, an underscore, the count and
    /// _GamePlayed. Counts 1 to 10 are always reported. After that only every fifth count up to 50
    /// is sent, then every thirtieth up to 500, then every fortieth up to 700. For example 15, 60
    /// and 520 are sent, but 16, 61 and 530 are not.
    /// </summary>
    void fireBaseCounter()
    {
        int temp = PlayerPrefs.GetInt("FBC", 0);
        temp++;
        if (temp >= 1 && temp <= 10)
        {
            // Counts 1 to 9 get a leading zero, so 7 gives _07_; 10 is written as it is.
            if (temp < 10)
            {
                if (!Application.isEditor)
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            jo.Call("FirebaseFromUnity", PlayerPrefs.GetString("language", "Engleski") + "_0" + temp + "_GamePlayed");
                        }
                    }
                }
            }
            else
            {
                if (!Application.isEditor)
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            jo.Call("FirebaseFromUnity", PlayerPrefs.GetString("language", "Engleski") + "_" + temp + "_GamePlayed");
                        }
                    }
                }
            }
        }
        if (temp >= 11 && temp <= 50 && temp % 5 == 0)
        {
            if (!Application.isEditor)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("FirebaseFromUnity", PlayerPrefs.GetString("language", "Engleski") + "_" + temp + "_GamePlayed");
                    }
                }
            }
        }
        if (temp >= 51 && temp <= 200 && temp % 30 == 0)
        {
            if (!Application.isEditor)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("FirebaseFromUnity", PlayerPrefs.GetString("language", "Engleski") + "_" + temp + "_GamePlayed");
                    }
                }
            }
        }
        if (temp >= 201 && temp <= 350 && temp % 30 == 0)
        {
            if (!Application.isEditor)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("FirebaseFromUnity", PlayerPrefs.GetString("language", "Engleski") + "_" + temp + "_GamePlayed");
                    }
                }
            }
        }
        if (temp >= 351 && temp <= 500 && temp % 30 == 0)
        {
            if (!Application.isEditor)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("FirebaseFromUnity", PlayerPrefs.GetString("language", "Engleski") + "_" + temp + "_GamePlayed");
                    }
                }
            }
        }
        if (temp >= 501 && temp <= 700 && temp % 40 == 0)
        {
            if (!Application.isEditor)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("FirebaseFromUnity", PlayerPrefs.GetString("language", "Engleski") + "_" + temp + "_GamePlayed");
                    }
                }
            }
        }

        // Stored after the checks on every call, so the count grows with each game even when
        // nothing is sent.
        PlayerPrefs.SetInt("FBC", temp);
    }

    /// <summary>
    /// Resets all per-round state and derives the difficulty from the stored rank for the current
    /// language. Ranks 0 to 5 map to easy with 8 misses allowed, 6 to 11 to medium with 6, and 12
    /// or more to hard with 4.
    /// </summary>
    public void setStartParams()
    {
        // These static strings are appended to in Update when extra letters are tapped; clearing
        // them here starts each round with none.
        SetCharactersForHelpingKehyboardScript.guessedExtraLetters = string.Empty;
        SetCharactersForHelpingKehyboardScript.notGuessedExtraLetters = string.Empty;
        timeLeft = timer;
        gameInProgress = true;
        disableBodyParts();
        // The key is currentRank followed by the language name, so with the default name it reads
        // currentRankEngleski.
        currentRank = PlayerPrefs.GetInt("currentRank" + PlayerPrefs.GetString("language", "Engleski"), 0);
        guessedLetter = false;
        trys = 0;
        guessedCorrectly = 0;

        // Ranks 6 and 12 are the first ranks of medium and hard, so those rounds open with an
        // announcement dialog. Setting Time.timeScale to 0 also halts the countdown, because
        // Time.deltaTime is zero while the time scale is zero.
        if (currentRank == 6)
        {
            Time.timeScale = 0;
            mediumDialog.gameObject.SetActive(true);
            SystemExitAndroid.showedScreenOrDialog[2] = false;
            SystemExitAndroid.showedScreenOrDialog[18] = true;
        }
        if (currentRank == 12)
        {
            Time.timeScale = 0;
            hardDialog.gameObject.SetActive(true);
            SystemExitAndroid.showedScreenOrDialog[2] = false;
            SystemExitAndroid.showedScreenOrDialog[19] = true;
        }
        if (currentRank < 6)
        {
            PlayerPrefs.SetString("EMH", "easy");
        }
        if (currentRank >= 6 && currentRank < 12)
        {
            PlayerPrefs.SetString("EMH", "medium");
        }
        if (currentRank >= 12)
        {
            PlayerPrefs.SetString("EMH", "hard");
        }

        // EMH was just written from the rank, and the three rank tests cover every int, so
        // easyMediumHard always matches the rank here.
        easyMediumHard = PlayerPrefs.GetString("EMH", "easy");
        if (easyMediumHard == "easy")
        {
            numberOfTrys = 8;
        }
        if (easyMediumHard == "medium")
        {
            numberOfTrys = 6;
        }
        if (easyMediumHard == "hard")
        {
            numberOfTrys = 4;
        }

        // Logs a tag made of the 1-based level, the rank label and the language, and sends it to
        // FlrryFromUnity outside the editor; rank 0 gives _Level1_Ameba_ followed by the rest.
        Debug.Log("FLURRY-------> _Level" + (currentRank + 1) + "_" + returnRankForFlurry(currentRank) + "_GejmEkran_ZaJezik_" + PlayerPrefs.GetString("language", "Engleski"));
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) { using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { jo.Call("FlrryFromUnity", " _Level" + (currentRank + 1) + "_" + returnRankForFlurry(currentRank) + "_GejmEkran_ZaJezik_" + PlayerPrefs.GetString("language", "Engleski")); } }
        }
    }
    /// <summary>
    /// Maps ranks 0 to 15 to fixed labels; any other value, including 16 and above, falls back to
    /// the rank 0 label.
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
            default:
                return "Ameba";
        }
    }

    /// <summary>
    /// Hides all eight body parts and shows all eight eyes, which is the figure's starting look.
    /// </summary>
    void disableBodyParts()
    {
        bodyPartNo1.gameObject.SetActive(false);
        bodyPartNo2.gameObject.SetActive(false);
        bodyPartNo3.gameObject.SetActive(false);
        bodyPartNo4.gameObject.SetActive(false);
        bodyPartNo5.gameObject.SetActive(false);
        bodyPartNo6.gameObject.SetActive(false);
        bodyPartNo7.gameObject.SetActive(false);
        bodyPartNo8.gameObject.SetActive(false);
        eye0.gameObject.SetActive(true);
        eye1.gameObject.SetActive(true);
        eye2.gameObject.SetActive(true);
        eye3.gameObject.SetActive(true);
        eye4.gameObject.SetActive(true);
        eye5.gameObject.SetActive(true);
        eye6.gameObject.SetActive(true);
        eye7.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unpacks a 0xRRGGBB integer with shifts and masks; 0x112233 gives R 0x11, G 0x22 and B 0x33,
    /// with alpha fixed at 255. Bits above the low 24 are ignored.
    /// </summary>
    public Color32 ToColor(int HexVal)
    {
        byte R = (byte)((HexVal >> 16) & 0xFF);
        byte G = (byte)((HexVal >> 8) & 0xFF);
        byte B = (byte)((HexVal) & 0xFF);
        return new Color32(R, G, B, 255);
    }
    /// <summary>
    /// Strips any 0x or # prefix, then reads two hex digits each for red, green and blue; #112233
    /// gives 0x11, 0x22 and 0x33 with alpha 255. Fewer than six digits makes Substring throw, and
    /// non-hex digits make byte.Parse throw.
    /// </summary>
    public static Color hexToColor(string hex)
    {
        hex = hex.Replace("0x", "");//in case the string is formatted 0xFFFFFF
        hex = hex.Replace("#", "");//in case the string is formatted #FFFFFF
        byte a = 255;//assume fully visible unless specified in hex
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        //Only use alpha if the string has enough characters
        if (hex.Length == 8)
        {
            a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        }
        return (Color)new Color32(r, g, b, a);
    }

    /// <summary>
    /// Input is handled only while the round is live and misses remain, in three phases of the left
    /// button. Press records the hit object, hold measures a long press on qualifying letters, and
    /// release acts only when it lands on the object from the press. The loss and countdown checks
    /// after the input block run every frame.
    /// </summary>
    void Update()
    {
        if (trys < numberOfTrys && gameInProgress)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Cleared first, so a press that hits nothing cannot let a later release match an
                // object from an earlier press.
                tempTransform = null;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                    if (hit.transform != null)
                    {
                        tempTransform = hit.transform;
                        // Resetting the hold timer here makes each press measure its own hold
                        // time.
                        startTime = 0;
                    }
            }

            // Each frame the button stays down, a raycast checks whether the pointer is over a
            // tile whose name starts with one of the letters listed for the current languageID.
            // Only those tiles support a long press; for other tiles startTime stays at 0, so
            // their release always counts as a short tap.
            if (Input.GetMouseButton(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                    if (hit.transform != null)
                        if ((languageID == 1 && (hit.transform.name[0] == 'A' || hit.transform.name[0] == 'E' || hit.transform.name[0] == 'I'
                            || hit.transform.name[0] == 'O' || hit.transform.name[0] == 'U' || hit.transform.name[0] == 'Y' || hit.transform.name[0] == 'C'))
                            || (languageID == 2 && (hit.transform.name[0] == 'A' || hit.transform.name[0] == 'E' || hit.transform.name[0] == 'I'
                            || hit.transform.name[0] == 'O' || hit.transform.name[0] == 'U'))
                            || (languageID == 7 && (hit.transform.name[0] == 'A' || hit.transform.name[0] == 'E' || hit.transform.name[0] == 'I'
                            || hit.transform.name[0] == 'O' || hit.transform.name[0] == 'U'))
                            || (languageID == 8 && (hit.transform.name[0] == 'A' || hit.transform.name[0] == 'E' || hit.transform.name[0] == 'I'
                            || hit.transform.name[0] == 'O' || hit.transform.name[0] == 'U'))
                            || (languageID == 9 && (hit.transform.name[0] == 'A' || hit.transform.name[0] == 'E' || hit.transform.name[0] == 'I'
                            || hit.transform.name[0] == 'C' || hit.transform.name[0] == 'U' || hit.transform.name[0] == 'S' || hit.transform.name[0] == 'Z'))
                            || (languageID == 10 && (hit.transform.name[0] == 'A' || hit.transform.name[0] == 'C' || hit.transform.name[0] == 'E' || hit.transform.name[0] == 'L'
                            || hit.transform.name[0] == 'N' || hit.transform.name[0] == 'O' || hit.transform.name[0] == 'S' || hit.transform.name[0] == 'Z')
                            || (languageID == 11 && (hit.transform.name[0] == 'C' || hit.transform.name[0] == 'A' || hit.transform.name[0] == 'E' || hit.transform.name[0] == 'I'
                            || hit.transform.name[0] == 'O' || hit.transform.name[0] == 'U'))))
                        {
                            // Hold time grows by Time.deltaTime until it reaches endTime. The
                            // popup then opens once; vibrateBool blocks repeats until a tap closes
                            // it.
                            if (startTime < endTime)
                            {
                                startTime += Time.deltaTime;
                            }
                            else if (!vibrateBool)
                            {
                                extraTransform = hit.transform;

                                moreLetters.gameObject.SetActive(true);
                                blur.gameObject.SetActive(true);
                                vibrateBool = true;
                            }
                        }
            }
            // A hold that reached endTime skips all letter handling below, so releasing after a
            // long press never counts as a guess.
            if (Input.GetMouseButtonUp(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                    if (hit.transform == tempTransform)
                    {
                        if (startTime < endTime)
                        {
                            // The SPEC key makes this a one-time notice. For the listed language
                            // names, the first short tap pauses the round, shows
                            // specialCharactersDialog and stores the flag as 1. The tapped letter
                            // is still processed below in the same frame.
                            if (PlayerPrefs.GetInt("SPEC", 0) == 0)
                            {
                                if (PlayerPrefs.GetString("language", "Engleski") == "Francuski"
                                    || PlayerPrefs.GetString("language", "Engleski") == "Spanski"
                                    || PlayerPrefs.GetString("language", "Engleski") == "Madjarski"
                                    || PlayerPrefs.GetString("language", "Engleski") == "Italijanski"
                                    || PlayerPrefs.GetString("language", "Engleski") == "Litvanski"
                                    || PlayerPrefs.GetString("language", "Engleski") == "Poljski"
                                    || PlayerPrefs.GetString("language", "Engleski") == "Portugalski")
                                {
                                    gameInProgress = false;
                                    SystemExitAndroid.showedScreenOrDialog[23] = true;
                                    SystemExitAndroid.showedScreenOrDialog[2] = false;
                                    specialCharactersDialog.gameObject.SetActive(true);
                                    PlayerPrefs.SetInt("SPEC", 1);
                                }
                            }

                            // For a main keyboard tile, every position j of the hidden word that
                            // holds this letter is uncovered. If the tile does not yet have the
                            // found color, each such position is counted once, so a letter
                            // appearing twice adds 2 to guessedCorrectly. A second tap on the same
                            // tile adds nothing, because the tile now has the found color.
                            for (int i = 0; i < LettersParentObject.childCount; i++)
                            {
                                if (LettersParentObject.GetChild(i).transform == hit.transform)
                                {
                                    {
                                        for (int j = 0; j < AddLetterPrefabs.contentToLoadFromXml.Length; j++)
                                        {
                                            if (AddLetterPrefabs.contentToLoadFromXml[j] == hit.transform.name[0])
                                            {
                                                OpenLetter(j, hit.transform.name[0].ToString());
                                                guessedLetter = true;
                                                // The found color on a tile is the only record that
                                                // its letter was already counted, so that color must
                                                // not be used for anything else.
                                                if (hit.transform.GetChild(0).GetComponent<TextMesh>().color != hexToColor("#249634"))
                                                {
                                                    guessedCorrectly++;
                                                    if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvuk(4); }
                                                }
                                            }
                                        }
                                        if (guessedLetter)
                                        {
                                            hit.transform.GetChild(0).GetComponent<TextMesh>().color = hexToColor("#249634");
                                        }
                                        else
                                        {
                                            // A red tile is an already-counted miss, so tapping it
                                            // again plays no sound and costs no try.
                                            if (hit.transform.GetChild(0).GetComponent<TextMesh>().color != Color.red)
                                            {
                                                hit.transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
                                                if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvuk(8); }
                                                trys++;
                                                // The coroutine receives the new miss count, so the
                                                // figure grows in step with trys after its own short
                                                // delay.
                                                StartCoroutine(DrawBodyPartOfHangedMan(trys));
                                            }
                                        }
                                        guessedLetter = false;
                                        // The win test runs after every tap. gameInProgress is
                                        // cleared first, which stops input and the countdown
                                        // during the 1 s delay that lets the last letter show
                                        // before GuessedCirrectly runs.
                                        if (guessedCorrectly == AddLetterPrefabs.numberOfCorrectLetters)
                                        {
                                            gameInProgress = false;
                                            SystemExitAndroid.showedScreenOrDialog[2] = false;
                                            StartCoroutine(GuessedCirrectly(1f));
                                        }
                                    }
                                }
                            }
                            // A tile in the extra-letters popup follows the same matching rules as
                            // the main tiles. The tap also closes the popup and appends the letter
                            // to the static string of guessed or missed extra letters.
                            for (int i = 0; i < ExtraLetters.childCount; i++)
                            {
                                if (ExtraLetters.GetChild(i).transform == hit.transform)
                                {
                                    {
                                        for (int j = 0; j < AddLetterPrefabs.contentToLoadFromXml.Length; j++)
                                        {
                                            if (AddLetterPrefabs.contentToLoadFromXml[j] == hit.transform.name[0])
                                            {
                                                OpenLetter(j, hit.transform.name[0].ToString());
                                                guessedLetter = true;
                                                if (hit.transform.GetChild(0).GetComponent<TextMesh>().color != hexToColor("#249634"))
                                                {
                                                    guessedCorrectly++;
                                                    if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvuk(4); }
                                                }
                                            }
                                        }

                                        moreLetters.gameObject.SetActive(false);
                                        blur.gameObject.SetActive(false);
                                        vibrateBool = false;
                                        if (guessedLetter)
                                        {
                                            SetCharactersForHelpingKehyboardScript.guessedExtraLetters += hit.transform.name[0].ToString();

                                            hit.transform.GetChild(0).GetComponent<TextMesh>().color = hexToColor("#249634");
                                        }
                                        else
                                        {
                                            if (hit.transform.GetChild(0).GetComponent<TextMesh>().color != Color.red)
                                            {
                                                // Appended only on the first miss with this tile,
                                                // because a red tile skips this block.
                                                SetCharactersForHelpingKehyboardScript.notGuessedExtraLetters += hit.transform.name[0].ToString();
                                                hit.transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
                                                if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvuk(8); }
                                                trys++;
                                                StartCoroutine(DrawBodyPartOfHangedMan(trys));

                                            }
                                        }
                                        guessedLetter = false;
                                        if (guessedCorrectly == AddLetterPrefabs.numberOfCorrectLetters)
                                        {
                                            gameInProgress = false;
                                            SystemExitAndroid.showedScreenOrDialog[2] = false;
                                            StartCoroutine(GuessedCirrectly(1f));
                                        }
                                        Debug.Log(SetCharactersForHelpingKehyboardScript.notGuessedExtraLetters);
                                        Debug.Log(SetCharactersForHelpingKehyboardScript.guessedExtraLetters);
                                    }
                                }
                            }
                            // Tapping the blur backdrop closes the popup without making a guess.
                            if (hit.transform == blur)
                            {
                                moreLetters.gameObject.SetActive(false);
                                blur.gameObject.SetActive(false);
                                vibrateBool = false;
                            }
                        }
                        // The back button is checked outside the short-tap test, so any release
                        // that hits it pauses the round and opens endSessionDialog.
                        if (hit.transform == backButton)
                        {
                            SystemExitAndroid.showedScreenOrDialog[2] = false;
                            SystemExitAndroid.showedScreenOrDialog[21] = true;
                            if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvuk(1); }
                            gameInProgress = false;
                            endSessionDialog.gameObject.SetActive(true);
                        }
                    }
            }
        }
        // Runs once per loss: trys is pushed past numberOfTrys at once, so this equality fails on
        // later frames. Music is stopped by an index chosen from
        // SetRandomCharacterMainScreen.karakteri: 1 or 2 use 0, 0 or 5 use 23, 4 or 7 use 25, and
        // 3 or 6 use 24. GuessedWrong then runs after 4 s.
        if (trys == numberOfTrys)
        {
            trys++;
            gameInProgress = false;
            SystemExitAndroid.showedScreenOrDialog[2] = false;
            if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvuk(5); }
            if (PlayerPrefs.GetString("music", "True") == "True") { if (SetRandomCharacterMainScreen.karakteri == 1 || SetRandomCharacterMainScreen.karakteri == 2) { pS.ZustaviZvuk(0); } if (SetRandomCharacterMainScreen.karakteri == 0 || SetRandomCharacterMainScreen.karakteri == 5) { pS.ZustaviZvuk(23); } if (SetRandomCharacterMainScreen.karakteri == 4 || SetRandomCharacterMainScreen.karakteri == 7) { pS.ZustaviZvuk(25); } if (SetRandomCharacterMainScreen.karakteri == 3 || SetRandomCharacterMainScreen.karakteri == 6) { pS.ZustaviZvuk(24); } }
            StartCoroutine(GuessedWrong(4f));
        }
        // The countdown runs only while the round is live, so anything that clears gameInProgress
        // also freezes the clock.
        if (gameInProgress)
        {
            timeLeft -= Time.deltaTime;
            // A timeout ends the round as a loss by the same path as running out of tries. It also
            // stops sound 14, the one started when ten seconds were left.
            if (timeLeft < 0)
            {
                gameInProgress = false;
                SystemExitAndroid.showedScreenOrDialog[2] = false;
                if (PlayerPrefs.GetString("sound", "True") == "True") { pS.ZustaviZvuk(14); pS.PustiZvuk(5); }
                if (PlayerPrefs.GetString("music", "True") == "True") { if (SetRandomCharacterMainScreen.karakteri == 1 || SetRandomCharacterMainScreen.karakteri == 2) { pS.ZustaviZvuk(0); } if (SetRandomCharacterMainScreen.karakteri == 0 || SetRandomCharacterMainScreen.karakteri == 5) { pS.ZustaviZvuk(23); } if (SetRandomCharacterMainScreen.karakteri == 4 || SetRandomCharacterMainScreen.karakteri == 7) { pS.ZustaviZvuk(25); } if (SetRandomCharacterMainScreen.karakteri == 3 || SetRandomCharacterMainScreen.karakteri == 6) { pS.ZustaviZvuk(24); } }
                StartCoroutine(GuessedWrong(4f));
            }
            else
            {
                ShowTime();
                // Because timerLastTen is cleared, the warning sound plays only once, when
                // timeLeft first drops below 10 s.
                if (timeLeft < 10f && timerLastTen)
                {
                    timerLastTen = false;
                    if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvuk(14); }
                }
            }
        }
    }

    /// <summary>
    /// Formats timeLeft as minutes:seconds with truncation and pads seconds below ten; 75.4 shows
    /// 1:15 and 65.2 shows 1:05. Update calls it only while timeLeft is not negative.
    /// </summary>
    void ShowTime()
    {
        float minutes = 0;
        float seconds = 0;
        minutes = (int)( timeLeft / 60);
        seconds = (int)(timeLeft % 60);

        if (seconds < 10)
        {
            timerTextMesh.text = minutes + ":0" + seconds;
        }
        else
        {
            timerTextMesh.text = minutes + ":" + seconds;
        }
    }

    /// <summary>
    /// After 0.4 s, reveals the parts for the given miss number, so that the eighth part and the
    /// hiding of the eyes fall on the final allowed miss for each difficulty. Easy shows one part
    /// per miss. Medium shows one part per miss up to 4, then two at misses 5 and 6. Hard shows two
    /// parts per miss, so hard miss 3 shows parts 5 and 6. The first miss also plays a sound chosen
    /// by SetRandomCharacterMainScreen.id.
    /// </summary>
    IEnumerator DrawBodyPartOfHangedMan(int counter)
    {
        yield return new WaitForSeconds(0.4f);
        if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvuk(9); }
        if (easyMediumHard == "easy")
        {
            if (counter == 1) { if (PlayerPrefs.GetString("sound", "True") == "True") { if (SetRandomCharacterMainScreen.id == 0) pS.PustiZvuk(3); else pS.PustiZvuk(6); } bodyPartNo1.gameObject.SetActive(true); }
            if (counter == 2) { bodyPartNo2.gameObject.SetActive(true); }
            if (counter == 3) { bodyPartNo3.gameObject.SetActive(true); }
            if (counter == 4) { bodyPartNo4.gameObject.SetActive(true); }
            if (counter == 5) { bodyPartNo5.gameObject.SetActive(true); }
            if (counter == 6) { bodyPartNo6.gameObject.SetActive(true); }
            if (counter == 7) { bodyPartNo7.gameObject.SetActive(true); }
            if (counter == 8) { bodyPartNo8.gameObject.SetActive(true); eye0.gameObject.SetActive(false); eye1.gameObject.SetActive(false); eye2.gameObject.SetActive(false); eye3.gameObject.SetActive(false); eye4.gameObject.SetActive(false); eye5.gameObject.SetActive(false); eye6.gameObject.SetActive(false); eye7.gameObject.SetActive(false); }
        }
        if (easyMediumHard == "medium")
        {
            if (counter == 1) { if (PlayerPrefs.GetString("sound", "True") == "True") { if (SetRandomCharacterMainScreen.id == 0) pS.PustiZvuk(3); else pS.PustiZvuk(6); } bodyPartNo1.gameObject.SetActive(true); }
            if (counter == 2) { bodyPartNo2.gameObject.SetActive(true); }
            if (counter == 3) { bodyPartNo3.gameObject.SetActive(true); }
            if (counter == 4) { bodyPartNo4.gameObject.SetActive(true); }
            if (counter == 5) { bodyPartNo5.gameObject.SetActive(true); bodyPartNo6.gameObject.SetActive(true); }
            if (counter == 6) { bodyPartNo7.gameObject.SetActive(true); bodyPartNo8.gameObject.SetActive(true); eye0.gameObject.SetActive(false); eye1.gameObject.SetActive(false); eye2.gameObject.SetActive(false); eye3.gameObject.SetActive(false); eye4.gameObject.SetActive(false); eye5.gameObject.SetActive(false); eye6.gameObject.SetActive(false); eye7.gameObject.SetActive(false); }
        }
        if (easyMediumHard == "hard")
        {
            if (counter == 1) { if (PlayerPrefs.GetString("sound", "True") == "True") { if (SetRandomCharacterMainScreen.id == 0) pS.PustiZvuk(3); else pS.PustiZvuk(6); } bodyPartNo1.gameObject.SetActive(true); bodyPartNo2.gameObject.SetActive(true); }
            if (counter == 2) { bodyPartNo3.gameObject.SetActive(true); bodyPartNo4.gameObject.SetActive(true); }
            if (counter == 3) { bodyPartNo5.gameObject.SetActive(true); bodyPartNo6.gameObject.SetActive(true); }
            if (counter == 4) { bodyPartNo7.gameObject.SetActive(true); bodyPartNo8.gameObject.SetActive(true); eye0.gameObject.SetActive(false); eye1.gameObject.SetActive(false); eye2.gameObject.SetActive(false); eye3.gameObject.SetActive(false); eye4.gameObject.SetActive(false); eye5.gameObject.SetActive(false); eye6.gameObject.SetActive(false); eye7.gameObject.SetActive(false); }
        }
    }

    /// <summary>
    /// Finds the hidden-word tile by its instance name, the position index followed by (Clone),
    /// such as 3(Clone), and writes the letter into the TextMesh of its first child. Each word
    /// position therefore needs an active object with that name.
    /// </summary>
    void OpenLetter(int i, string str)
    {
        GameObject.Find(i + "(Clone)").transform.GetChild(0).GetComponent<TextMesh>().text = str;
    }

    /// <summary>
    /// After the delay, stops the round's sounds, raises currentRank by one and saves it under
    /// newRank plus the language. It then updates achievement counters, streak and grade before
    /// computing this round's points.
    /// </summary>
    IEnumerator GuessedCirrectly(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // The stopped index depends on SetRandomCharacterMainScreen.id, the same choice made for
        // the sound on the first miss.
        if (PlayerPrefs.GetString("sound", "True") == "True") { if (SetRandomCharacterMainScreen.id == 0) pS.ZustaviZvuk(3); else pS.ZustaviZvuk(6); }
        if (PlayerPrefs.GetString("sound", "True") == "True") { pS.ZustaviZvuk(0); pS.PustiZvuk(7); }
        currentRank++;
        PlayerPrefs.SetInt("newRank" + PlayerPrefs.GetString("language", "Engleski"), currentRank);
        GamesSolved();
        charactersSaved();
        if (easyMediumHard == "medium")
        {
            HangmanGeek();
        }
        if (easyMediumHard == "easy")
        {
            HangmanNerd();
        }
        if (easyMediumHard == "hard")
        {
            HangmanVirtouso();
        }
        // The difficulty counters, the streak counters and the rank 15 check all use the rank
        // after the raise.
        TermsInARow();

        HangmanPlusCHampion(currentRank);
        // winStreek is saved before SetGradations runs, and SetGradations may reset the stored WS
        // to 0 after a fifth straight win.
        winStreek++;

        PlayerPrefs.SetInt("WS", winStreek);
        SetGradations();
        float dificultyScore = 10;
        if (easyMediumHard == "easy")
        {
            dificultyScore = 10;
        }
        if (easyMediumHard == "medium")
        {
            dificultyScore = 20;
        }
        if (easyMediumHard == "hard")
        {
            dificultyScore = 30;
        }

        int score = PlayerPrefs.GetInt("CS",0);
        // Points are 50 per rank after the raise, plus seconds left, minus a miss penalty of 10,
        // 20 or 30 depending on difficulty. For example, rank raised to 3 on medium with 42.7 s
        // left and 2 misses gives 150 + 42.7 - 40 = 152.7. This is truncated to 152 and added to
        // the running total CS. A slow round with many misses can produce a negative value and
        // lower the total.
        float HighScoreLogic = (currentRank * 50) + timeLeft - (trys * dificultyScore);
        Debug.Log("<color=blue>CURRENT RANK: </color>" + currentRank);
        Debug.Log("<color=blue>Time left: </color>" + timeLeft);
        Debug.Log("<color=blue>No of mistakes: </color>" + trys);
        Debug.Log("<color=green>HIGH SCORE: </color>" + (int)HighScoreLogic);
        score += (int)HighScoreLogic;

        // The running total, not this round's points, is published and stored.
        gPS.PublishScore(0, score);
        PlayerPrefs.SetInt("CS", score);

        // Switches the shared result view to the win state before the dialog opens; GuessWrong
        // sets the reverse.
        won.gameObject.SetActive(true);
        lost.gameObject.SetActive(false);
        SystemExitAndroid.blinkSave = true;
        finishedDialog.gameObject.SetActive(true);
        if (PlayerPrefs.GetString("sound", "True") == "True") { pS.ZustaviZvuk(14); }
    }

    /// <summary>
    /// Unlocks achievement index id minus one for ids 1 to 15, so id 4 unlocks index 3; any other
    /// id does nothing.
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
    /// Adds one save for the character in Achievements.characterSelected (0 to 7), stores the count
    /// as a float under that character's key and reports progress of 1 to that character's slot.
    /// Any other value records nothing.
    /// </summary>
    void charactersSaved()
    {
        if (Achievements.characterSelected == 0)
        {
            Achievements.timesSamuraiSaved++;
            PlayerPrefs.SetFloat("timesSamuraiSaved", Achievements.timesSamuraiSaved);
            gPS.PodesiProgress(1, 29);
        }
        else if (Achievements.characterSelected == 1)
        {
            Achievements.timesCowboySaved++;
            PlayerPrefs.SetFloat("timesCowboySaved", Achievements.timesCowboySaved);
            gPS.PodesiProgress(1, 22);
        }
        else if (Achievements.characterSelected == 2)
        {
            Achievements.timesDollSaved++;
            PlayerPrefs.SetFloat("timesDollSaved", Achievements.timesDollSaved);
            gPS.PodesiProgress(1, 25);
        }
        else if (Achievements.characterSelected == 3)
        {
            Achievements.timesSuperheroSaved++;
            PlayerPrefs.SetFloat("timesSuperheroSaved", Achievements.timesSuperheroSaved);
            gPS.PodesiProgress(1, 27);
        }
        else if (Achievements.characterSelected == 4)
        {
            Achievements.timesDraculaSaved++;
            PlayerPrefs.SetFloat("timesDraculaSaved", Achievements.timesDraculaSaved);
            gPS.PodesiProgress(1, 28);
        }
        else if (Achievements.characterSelected == 5)
        {
            Achievements.timesPirateSaved++;
            PlayerPrefs.SetFloat("timesPirateSaved", Achievements.timesPirateSaved);
            gPS.PodesiProgress(1, 24);
        }
        else if (Achievements.characterSelected == 6)
        {
            Achievements.timesTarzanSaved++;
            PlayerPrefs.SetFloat("timesTarzanSaved", Achievements.timesTarzanSaved);
            gPS.PodesiProgress(1, 23);
        }
        else if (Achievements.characterSelected == 7)
        {
            Achievements.timesZombiSaved++;
            PlayerPrefs.SetFloat("timesZombiSaved", Achievements.timesZombiSaved);
            gPS.PodesiProgress(1, 26);
        }
    }
    public Achievements ach;
    /// <summary>
    /// The threshold checks run before the increments, so the 100 and 200 unlocks fire on the call
    /// that finds the counter at exactly 100 or 200. Both counters then rise by one and are stored.
    /// </summary>
    void GamesSolved()
    {
        if (Achievements.termsSolved100 == 100)
        {
            ach.SetUpAchievement("hangman.100terms");
        }
        if (Achievements.termsSolved100 == 200)
        {
            ach.SetUpAchievement("hangman.200terms");
        }
        Achievements.termsSolved100++;
        Achievements.termsSolved200++;

        PlayerPrefs.SetFloat("termsSolved100", Achievements.termsSolved100);
        PlayerPrefs.SetFloat("termsSolved200", Achievements.termsSolved200);
        gPS.PodesiProgress(1, 30);
        gPS.PodesiProgress(1, 31);
    }
    /// <summary>
    /// Each of these three methods adds one win to its difficulty counter, reports progress and
    /// stores the value. GuessWrong zeroes the stored values, so they only count wins since the
    /// last loss.
    /// </summary>
    void HangmanNerd()
    {
        Achievements.hangmanPlusNerd++;
        gPS.PodesiProgress(1, 17);
        PlayerPrefs.SetFloat("hangmanPlusNerd", Achievements.hangmanPlusNerd);
    }
    void HangmanGeek()
    {
        Achievements.hangmanPlusGeek++;
        gPS.PodesiProgress(1, 18);
        PlayerPrefs.SetFloat("hangmanPlusGeek", Achievements.hangmanPlusGeek);
    }
    void HangmanVirtouso()
    {
        Achievements.hangmanPlusVIrtuoso++;
        gPS.PodesiProgress(1, 19);
        PlayerPrefs.SetFloat("hangmanPlusVIrtuoso", Achievements.hangmanPlusVIrtuoso);
    }
    /// <summary>
    /// Every win raises the three streak counters together; GuessWrong also zeroes their stored
    /// values.
    /// </summary>
    void TermsInARow()
    {
        Achievements.fiveInARow++;
        Achievements.tenInARow++;
        Achievements.hangmanPlusMaestro++;
        gPS.PodesiProgress(1, 15);
        gPS.PodesiProgress(1, 16);
        gPS.PodesiProgress(1, 20);
        PlayerPrefs.SetFloat("fiveInARow", Achievements.fiveInARow);
        PlayerPrefs.SetFloat("tenInARow", Achievements.tenInARow);
        PlayerPrefs.SetFloat("hangmanPlusMaestro", Achievements.hangmanPlusMaestro);
    }
    /// <summary>
    /// Counts a run to rank 15 only once. The flag is cleared on the first win that raises the rank
    /// to 15, and it is set again only when GuessWrong resets the score because no saved rank
    /// exists.
    /// </summary>
    void HangmanPlusCHampion(int id)
    {
        if (Achievements.stillPlayingSame && id == 15)//level 15
        {
            Achievements.stillPlayingSame = false;
            gPS.PodesiProgress(1, 21);
            Achievements.alien10Times++;
            PlayerPrefs.SetFloat("alien10Times", Achievements.alien10Times);
        }
    }

    /// <summary>
    /// Waits so the loss sound and the figure can play out, stops the character sound, resets
    /// progress through GuessWrong and shows the loss dialog.
    /// </summary>
    IEnumerator GuessedWrong(float seconds)
    {

        yield return new WaitForSeconds(seconds);
        if (PlayerPrefs.GetString("sound", "True") == "True") { if (SetRandomCharacterMainScreen.id == 0) pS.ZustaviZvuk(3); else pS.ZustaviZvuk(6); }
        GuessWrong();
        loseFinishedDialog.gameObject.SetActive(true);

    }
    /// <summary>
    /// Zeroes the stored streak and all stored streak-type counters, and sets the stored rank for
    /// the current language back to 0 under newRank. If a savedRank exists for this language (any
    /// value other than the default -1), it sets newTry and keeps the total score. Otherwise it
    /// resets the total CS and re-arms the rank 15 counter.
    /// </summary>
    public void GuessWrong()
    {
        PlayerPrefs.SetInt("WS", 0);
        PlayerPrefs.SetFloat("hangmanPlusGeek", 0);
        PlayerPrefs.SetFloat("hangmanPlusNerd", 0);
        PlayerPrefs.SetFloat("hangmanPlusVIrtuoso", 0);
        PlayerPrefs.SetFloat("fiveInARow", 0);
        PlayerPrefs.SetFloat("tenInARow", 0);
        PlayerPrefs.SetFloat("hangmanPlusMaestro", 0);
        if (PlayerPrefs.GetInt("savedRank" + PlayerPrefs.GetString("language", "Engleski"), -1) != -1)
        {
            PlayerPrefs.SetInt("newTry", 1);
        }
        else
        {
            PlayerPrefs.SetInt("CS", 0);
            Achievements.stillPlayingSame = true;
        }
        currentRank = 0;
        PlayerPrefs.SetInt("newRank" + PlayerPrefs.GetString("language", "Engleski"), currentRank);

        // Switches the shared result view to the loss state, the reverse of GuessedCirrectly.
        won.gameObject.SetActive(false);
        lost.gameObject.SetActive(true);

    }

    public Transform[] stars;
    /// <summary>
    /// Picks one grade sprite and star display for the finished round, and the order of the
    /// branches decides overlapping cases. A fifth straight win comes first. Otherwise the checks,
    /// in order, are: a flawless medium round with at least 90 s left, a flawless hard round with
    /// at least 70 s, any flawless round with at least 95 s, then any round with at least 95 s and
    /// misses. A flawless easy round with 92 s left falls through to the last case: sprite 4 with
    /// all stars hidden.
    /// </summary>
    void SetGradations()
    {
        // All stars start visible, and the lower grades then hide some or all of them.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(true);
        }

        if (winStreek == 5)
        {
            gradationHolder.sprite = gradationSprites[5];
            // Only the stored streak restarts; the winStreek field stays at 5 until OnEnable
            // reloads it.
            PlayerPrefs.SetInt("WS", 0);
            if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvukSaKasnjenjem(22, 1.3f); }
        }

        else
        {
            if (timeLeft >= 90 && easyMediumHard == "medium" && trys == 0)
            {
                gradationHolder.sprite = gradationSprites[2];
                if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvukSaKasnjenjem(17, 1f); }
            }
            else if (timeLeft >= 70 && easyMediumHard == "hard" && trys == 0)
            {
                gradationHolder.sprite = gradationSprites[3];
                if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvukSaKasnjenjem(20, 1.4f); }
            }
            else if (timeLeft >= 95 && trys == 0)
            {
                gradationHolder.sprite = gradationSprites[0];
                if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvukSaKasnjenjem(19, 1.2f); }
            }
            else if (timeLeft >= 95 && trys > 0)
            {
                // Stars 0 and 1 are hidden here, so stars needs at least two entries.
                gradationHolder.sprite = gradationSprites[1];
                stars[1].gameObject.SetActive(false);
                stars[0].gameObject.SetActive(false);

                if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvukSaKasnjenjem(21, 1.2f); }
            }
            else
            {
                gradationHolder.sprite = gradationSprites[4];
                if (PlayerPrefs.GetString("sound", "True") == "True") { pS.PustiZvukSaKasnjenjem(18, 1.3f); }
                for (int i = 0; i < stars.Length; i++)
                {
                    stars[i].gameObject.SetActive(false);
                }
            }
        }
    }


}
