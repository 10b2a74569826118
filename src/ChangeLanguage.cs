/*
 * Runs the language-selection screen. OnEnable marks the flag whose index is saved under "FLAG",
 * and Update treats a press and release on the same collider as a click. The back button and every
 * flag play a sound when "sound" is "True", set SystemExitAndroid.showedScreenOrDialog entry 5,
 * clear entry 6 and switch back to the settings screen. Picking a flag other than the saved one
 * stores its index, passes it to the Android activity on device, and rebuilds PlayerPrefs so that
 * only a chosen set of keys survives a DeleteAll.
 */
using UnityEngine;

public class ChangeLanguage : MonoBehaviour {
	public Transform backButton;
	public Transform languageScreen;
	public Transform settingsSreen;
	/// <summary>
	/// Each flag's selection marker is its child 1, then that child's child 0. A flag's index in
	/// this array is the value saved in "FLAG" and passed to Localization.
	/// </summary>
	public Transform[] flags;
	public Localization loc;
	private Transform tempTransform;
	public PlaySounds pS;
	
	/// <summary>
	/// Thirteen key suffixes. The per-language high-score and rank keys are built by appending
	/// these, which is why the loops below use 13 and 39 (13 × 3).
	/// </summary>
	string[] languages = new string[13] {"Engleski","Francuski","Spanski","Ruski","Bugarski","Hrvatski","Nemacki","Madjarski","Italijanski","Litvanski","Poljski","Portugalski","Srpski"};

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// With no "FLAG" saved, index 0 is marked. A saved index at or above flags.Length leaves every
	/// marker hidden.
	/// </summary>
	void OnEnable() {
		int temp = PlayerPrefs.GetInt("FLAG",0);
		for(int i=0;i<flags.Length;i++) {
			if(i!=temp) {
				flags[i].GetChild(1).GetChild(0).gameObject.SetActive(false);
			}
			else
			{flags[i].GetChild(1).GetChild(0).gameObject.SetActive(true);}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// The press only records what the ray hit. The release acts only if it hits that same
		// transform, so sliding off a control cancels the click.
		if(Input.GetMouseButtonDown(0)) 
		{
			// Cleared first so that a press over empty space cannot match a later release.
			tempTransform = null;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if(hit.transform != null) 
				{
					tempTransform = hit.transform;
				}
			}
		}
		if(Input.GetMouseButtonUp(0)) {
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
                RaycastHit hit;
                if ( Physics.Raycast (ray, out hit) && hit.transform == tempTransform)
                {
				if(hit.transform == backButton) 
				{
					if(PlayerPrefs.GetString("sound", "True")=="True") {
						pS.PustiZvuk(1);
					}

					SystemExitAndroid.showedScreenOrDialog[5] = true;
					SystemExitAndroid.showedScreenOrDialog[6] = false;

					settingsSreen.gameObject.SetActive(true);
					languageScreen.gameObject.SetActive(false);
				}

				for(int i=0;i<flags.Length;i++)
				{
					if(hit.transform == flags[i]) 
					{
						// Clicking the flag that is already selected skips the whole reset, but it
						// still plays the sound and returns to settings.
						if(i!=PlayerPrefs.GetInt("FLAG",0)) 
						{
							changeFlags(i);
							PlayerPrefs.SetInt("FLAG",i);
							PlayerPrefs.SetInt("setovan_indeks_jezik_a",i);
      						// In the editor the Java call is skipped. On device, SetLanguageID is
      						// called on the current activity with the new index.
      						if (!Application.isEditor)
							{
								using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
								{
									using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) 
									{   
										jo.Call("SetLanguageID", new object[] {
											i
										});
									}
								}
							}

							// These values are read before DeleteAll and written back after it.
							// Any key that is not restored below is lost.
							int tempNOS,tempSS,tempBU;
							string tempFWV;

							tempNOS=	PlayerPrefs.GetInt("NOS",1);
							tempFWV=	PlayerPrefs.GetString("FWV","000");
							tempSS=		PlayerPrefs.GetInt("SS",0);
							tempBU=		PlayerPrefs.GetInt("BU",0);
	
							int[] tempRank;
							tempRank = new int[39];
							// j moves in steps of 3 and j/3 picks the language. For example, j = 6
							// reads the current, new and saved rank of languages[2] into slots 6,
							// 7 and 8. A missing savedRank defaults to -1.
							for(int j=0;j<39;j+=3)
							{
								tempRank[j]		= PlayerPrefs.GetInt("currentRank"+ languages[j/3],0);
								tempRank[j+1]	= PlayerPrefs.GetInt("newRank"+ languages[j/3],0);
								tempRank[j+2]	= PlayerPrefs.GetInt("savedRank"+ languages[j/3],-1);
							}

							int[] tempHighScores;
							tempHighScores = new int[13];
							for (int j=0; j<13; j++)
							{
								tempHighScores[j] = PlayerPrefs.GetInt("HighScore"+ languages[j],0);
							}


							string tempS, tempM, tempNot, tempLa;
							tempS	= PlayerPrefs.GetString ("sound", "True");
							tempM	= PlayerPrefs.GetString ("music", "True");
							tempNot	= PlayerPrefs.GetString ("notif", "True");
							tempLa	= PlayerPrefs.GetString ("language", "Engleski");

							int SPEC = PlayerPrefs.GetInt("SPEC",0);

							// Wipes every key, including the "FLAG" written above, which is why
							// "FLAG" is set again further down.
							PlayerPrefs.DeleteAll();
							PlayerPrefs.SetInt("SPEC",SPEC);

							PlayerPrefs.SetString("language", tempLa);
							PlayerPrefs.SetString ("notif", tempNot);
							PlayerPrefs.SetString ("sound", tempS);
							PlayerPrefs.SetString ("music", tempM);

							for (int j=0; j<13; j++)
							{
								PlayerPrefs.SetInt("HighScore"+languages[j],tempHighScores[j]);
							}

							for(int j=0;j<39;j+=3)
							{
								PlayerPrefs.SetInt("currentRank"+ languages[j/3],tempRank[j]);
								PlayerPrefs.SetInt("newRank"+ languages[j/3],tempRank[j+1]);
								PlayerPrefs.SetInt("savedRank"+ languages[j/3],tempRank[j+2]);
							}


							// These keys get fixed values instead of restored ones, and the three
							// difficulty arrays are reset to empty through PlayerPrefsX.
							PlayerPrefs.SetInt("FL",1);
							PlayerPrefs.SetInt("BU",tempBU);
							PlayerPrefs.SetInt("SS",tempSS);
							PlayerPrefs.SetInt("CHL",1);
							loc.ChangeLanguageByIndex(i);
							PlayerPrefs.SetInt("FLAG",i);
							PlayerPrefs.SetString("FWV",tempFWV);
							PlayerPrefs.SetInt("tuta",1);
							PlayerPrefsX.SetIntArray("easyArray",new int[0]);
							PlayerPrefsX.SetIntArray("mediumArray",new int[0]);
							PlayerPrefsX.SetIntArray("hardArray",new int[0]);
							PlayerPrefs.SetInt("NOS",tempNOS);

						}

						if(PlayerPrefs.GetString("sound", "True")=="True")
						{
							pS.PustiZvuk(10);
						}

						SystemExitAndroid.showedScreenOrDialog[5] = true;
						SystemExitAndroid.showedScreenOrDialog[6] = false;
	
						settingsSreen.gameObject.SetActive(true);
						languageScreen.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Hides every other marker and then shows marker x. x must be a valid index into flags.
	/// </summary>
	void changeFlags(int x) 
	{
		for(int i=0;i<flags.Length;i++) 
		{
			if(i!=x) 
			{
				flags[i].GetChild(1).GetChild(0).gameObject.SetActive(false);
			}
		}
		flags[x].GetChild(1).GetChild(0).gameObject.SetActive(true);
	}
}
