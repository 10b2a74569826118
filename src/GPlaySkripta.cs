/*
 * Wraps Google Play Games sign-in, achievements and leaderboards behind the Social API. Start
 * survives scene loads, configures and activates the Play Games platform, then signs in on the
 * very first session or when an earlier sign-in was remembered in "LogovanSaGoogle". The private
 * Logovan flag gates achievement and score calls, and the sign-in state is reported to the object
 * "0SettingsEkran" through SendMessage. A failed sign-in starts a coroutine that polls
 * Social.localUser for a few seconds.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GPlaySkripta : MonoBehaviour {
	private bool loguje_se = false;
	/// <summary>
	/// Set only by this class's own success paths. The achievement and score methods check this
	/// flag, not Social.localUser.
	/// </summary>
	private bool Logovan = false;
	/// <summary>
	/// Indexed by the leaderBoardID argument; with a single entry, only 0 is valid.
	/// </summary>
	private string[] LeaderBoardIds = {"LEADERBOARD_ID_PLACEHOLDER" };
    /// <summary>
    /// 32 entries, indexed by the ach argument, so ach must be 0 to 31.
    /// </summary>
    private string[] AchIDs = new string[] { "ACHIEVEMENT_ID_00", "ACHIEVEMENT_ID_01", "ACHIEVEMENT_ID_02", "ACHIEVEMENT_ID_03", "ACHIEVEMENT_ID_04",
                       "ACHIEVEMENT_ID_05", "ACHIEVEMENT_ID_06", "ACHIEVEMENT_ID_07", "ACHIEVEMENT_ID_08", "ACHIEVEMENT_ID_09",
                       "ACHIEVEMENT_ID_10", "ACHIEVEMENT_ID_11", "ACHIEVEMENT_ID_12", "ACHIEVEMENT_ID_13", "ACHIEVEMENT_ID_14",
                       "ACHIEVEMENT_ID_15", "ACHIEVEMENT_ID_16", "ACHIEVEMENT_ID_17", "ACHIEVEMENT_ID_18", "ACHIEVEMENT_ID_19",
                       "ACHIEVEMENT_ID_20", "ACHIEVEMENT_ID_21", "ACHIEVEMENT_ID_22", "ACHIEVEMENT_ID_23", "ACHIEVEMENT_ID_24",
                       "ACHIEVEMENT_ID_25", "ACHIEVEMENT_ID_26", "ACHIEVEMENT_ID_27", "ACHIEVEMENT_ID_28", "ACHIEVEMENT_ID_29",
                       "ACHIEVEMENT_ID_30", "ACHIEVEMENT_ID_31"
                     };

    void Start () {
		Debug.Log ("GPC -----------> STARTOVAO");
		// Keeps this object across scene loads, so Start and its platform activation run once for
		// this instance.
		DontDestroyOnLoad (this.gameObject);
		
		if (Logovan || loguje_se) {
			Debug.LogWarning("Ignoring repeated call to Authenticate().");
			return;
		}
		Debug.Log ("GPC -----------> NIJE LOGOVAN");

       
        // enable saved games
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        // The platform must be initialized and activated before any Social call, because the later
        // casts of Social.Active to PlayGamesPlatform depend on it.
        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();




        int sess = PlayerPrefs.GetInt("Sesija", 0);
		Debug.Log ("GPC -----------> BROJ SESIJA"+ sess);

        // The first-run sign-in happens only when "LogujSePrviPut" is missing and "Sesija" is 0.
        // Setting the key makes sure it happens at most once.
        if ( (!PlayerPrefs.HasKey("LogujSePrviPut")) && sess == 0)
        {
            PlayerPrefs.SetString("LogujSePrviPut","aaa");
            LogujSe(false);
        }
		// Once a sign-in has succeeded, the stored key makes every later launch sign in again.
		if(PlayerPrefs.HasKey ("LogovanSaGoogle")) {
			LogujSe (false);
		}
	}
	
	public bool JelLogovan() {

        // Reads the live authentication state, which can differ from the Logovan field.
        return Social.localUser.authenticated;
	}
	
	public void ProveriSignIn() {
		if (JelLogovan()) {
			LogovanJe();
		} else {
            NijeLogovan();
		}
	}

    void LogovanJe() {
		// The message is sent only when an object named "0SettingsEkran" exists in the loaded
		// scene; otherwise nothing happens.
		if (GameObject.Find ("0SettingsEkran") != null) {
			GameObject.Find ("0SettingsEkran").SendMessage ("ProverioGoogle", "logovan");
		}
	}
	
	void NijeLogovan() {
		if (GameObject.Find ("0SettingsEkran") != null) {
			GameObject.Find ("0SettingsEkran").SendMessage ("ProverioGoogle", "nijelogovan");
		}
	}
	
	public void IzlogujSe()
    {
        Logovan = false;
		// Deleting the key stops Start from signing in on the next launch.
		PlayerPrefs.DeleteKey("LogovanSaGoogle");
		((PlayGamesPlatform)Social.Active).SignOut();
		Debug.Log ("izlogovao se");
	}

    public void LogujSe(bool save)
    {
        Debug.Log("krece logovanje");

        // If the user is already authenticated, the success state is applied at once. Otherwise
        // Authenticate reports back asynchronously through the callback.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    LogovanCallback();
				}
				else {
					Debug.Log ("greska u logovanju");
					loguje_se = false;
					NijeLogovan ();
					// On failure the settings screen is told "nijelogovan" and polling begins, in
					// case authentication completes late.
					StartCoroutine (ProveraLogovanjaKorutina ());
				}
                return;
            });
        }
        else
        {
            LogovanJe();
            Debug.Log("logovao se konacno");
            Logovan = true;
			PlayerPrefs.SetString ("LogovanSaGoogle", "aaa");
            loguje_se = false;
        }
    }

    IEnumerator ProveraLogovanjaKorutina()
    {
        // Checks up to 10 times, 0.5 s apart, for about 5 s in total, sending "nijelogovan" after
        // each miss. The first success runs LogovanCallback and ends the loop.
        for (int i=0; i<10; i++)
        {
            if (!JelLogovan())
            {
                NijeLogovan();
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                LogovanCallback ();
                yield return null;
                break;
            }
        }
    }

    void LogovanCallback ()
	{
		// The shared success path. It notifies the settings screen, sets Logovan and stores
		// "LogovanSaGoogle" so the next launch signs in again.
		LogovanJe();
        Debug.Log("logovao se konacno");
        Logovan = true;
		PlayerPrefs.SetString ("LogovanSaGoogle", "aaa");
		Debug.Log ("logovao se");
		loguje_se = false;
	}
    //                    Send Messages of achievement
    //-----------------------------------------------------
    public void OtkljucajAch(int ach)
    {
        Debug.Log("PozivaFunkciju Otkljucavam ACH "+ach);

        // When not signed in, the unlock is dropped without being queued. When signed in, the
        // achievement is reported as 100% complete.
        if (Logovan)
        {
            Debug.Log("Ako je logovan Otkljucavam ACH " + ach);

            Social.ReportProgress(AchIDs[ach], 100.0f, (bool success) =>
            {
            });
        }
    }

    public void PodesiProgress(int steps,int ach)
    {
        Debug.Log("PozivaFunkciju PodesiProgress ACH " + ach + " za koraka: "+ steps);

        if (Logovan)
        {
            Debug.Log("achGGG: " + ach + " prog: " + steps);
            ((PlayGamesPlatform)Social.Active).IncrementAchievement(AchIDs[ach], steps, (bool success) =>
            {
            });

        }
    }

    public void PrikaziAchivmente()
    {
        // When not signed in, the method first authenticates and shows the UI only on success. The
        // log below runs at once, before that callback.
        if (Logovan)
        {
            ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Logovan = true;

                    ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
                }
                return;
            });
        }

        Debug.Log(" Prikazuje se Achivmente ");

    }

    //                    Send Messages of leaderboard
    //-----------------------------------------------------
    public void PublishScore(int leaderBoardID, int Score)
    {
        Debug.Log("GP Publish Score id:" + leaderBoardID + " Score:" + Score);
        if (Logovan)
        {
            // Only sent when Logovan is true. The callback just logs whether the report succeeded.
            Social.ReportScore(Score, LeaderBoardIds[leaderBoardID], (bool success) =>
            {
                Debug.Log("-------Logovan Sam i saljem skor success: "+ success);
            });

        }
    }

    public void ShowLeaderBoard(int leaderBoardID)
    {
        Debug.Log("PrikaziLeaderBoard za igricu " + leaderBoardID + " Logovan je: " + Logovan);
        if (Logovan)
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LeaderBoardIds[leaderBoardID]);


        }
        else
        {
            // As with achievements, a user who is not signed in is asked to authenticate, and a
            // failure shows nothing.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Logovan = true;

                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LeaderBoardIds[leaderBoardID]);


                }
                return;
            });



        }

    }
}
