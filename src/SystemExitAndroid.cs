/*
 * Tracks which screen or dialog is in front through a static array of 24 flags, and maps the
 * Escape key (the Android back key) to closing the front one and showing the one beneath. Other
 * scripts set these flags when they open a screen. The Escape handler tests slots in index order,
 * so the lowest true slot wins. Start creates the array with only slot 0 set, asks the activity
 * for its connection type, and applies the static sound flag through pS. checkInternet sets
 * shopOnline from a reply string, and SetShareOptions shows and places the share buttons from a
 * '#'-separated list of package names.
 */
using UnityEngine;
using UnityEngine.UI; 

public class SystemExitAndroid : MonoBehaviour 
{
	public Transform startMenuScreen;
	public Transform progressSaveScreen;
	public Transform gameScreen, youWonLostScreen;
	public Transform shopScreen;
	public Transform settingsScreen;
	public Transform languageScreen;
	public Transform aboutScreen;
	public Transform privacyPolicyScreen;
	public Transform creditsScreen;

	public Transform exitGameDialog;
	public Transform doYouLikeGameDialog;
	public Transform rateDialog;
	public Transform newRecordDialog,highScoreDialog;
	public Transform saveDialog,notEnoughSavesDialog,alreadySavedDialog;
	public Transform mediumLevelDialog;
	public Transform hardLevelDialog;
	public Transform noOffersAvailableDialog;
	public Transform exitSessionDialog;
	public Transform resetDialg;
	public Transform specialDialog;



	public GuessWord GW;
	public ProgressMenu PM;

	/// <summary>
	/// Slots as the Escape handler uses them: 0 start menu, 1 progress, 2 game, 3 win/lose, 4 shop,
	/// 5 settings, 6 language, 7 about, 8 privacy policy, 9 credits, 10 exit, 11 do-you-like, 12
	/// rate, 13 new record, 14 high score, 15 save, 16 not enough saves, 17 already saved, 18
	/// medium level, 19 hard level, 20 no offers, 21 exit session, 22 reset, 23 special. The array
	/// is null until Start runs.
	/// </summary>
	public static bool[] showedScreenOrDialog;


	/// <summary>
	/// Escape from the shop checks these flags in this order, returns to the screen of the first
	/// one set, and clears it. If none is set, Escape leaves the shop and slot 4 as they are.
	/// </summary>
	public static bool shopFromStart,shopFromSettings,shopFromProgress;

	/// <summary>
	/// These per-origin back buttons in the shop are hidden again when Escape leaves the shop.
	/// </summary>
	public Transform shopBackStart,shopBackSettings,shopBackProgress;


	public static bool calledFromSettings,continuePlayFlow;

	public static int abCommercial;
	public static bool blinkSave,blinkBalance;

	public PlaySounds pS;
	public static bool shopOnline;

	public Transform shareDef,galerySave,vkShare,fbShare,twshare,twshare1,shareDef1,galerySave1,vkShare1,fbShare1;

	void Start() {
		// Keeps the display from dimming while the game runs.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		// The loop writes the same false a new bool array already holds; slot 0 then marks the
		// start menu as front. Because the array is static, a later Start of this component resets
		// every slot.
		showedScreenOrDialog=new bool[24];
		for(int i=0;i<showedScreenOrDialog.Length;i++)
		{
			showedScreenOrDialog[i]=false;
		}
		showedScreenOrDialog[0]    =true;
		
		shopFromStart              =false;
		shopFromSettings           =false;
		shopFromProgress           =false;

		if(!Application.isEditor)
		{
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
	        	using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
	        	{
					jo.Call("CheckInternetType");	
				}
			}
		}
		
	    // systemSoundOn is a static that starts true, so Start calls pS.VolumeUp unless another
	    // script cleared the flag first.
	    if(systemSoundOn == true)
		{
			CallStateListenerUnity("turnOn");
		}
	    else if(systemSoundOn == false)
	    {
		    CallStateListenerUnity("turnOff");
	    }
	}
	
	/// <summary>
	/// Only "ima" and "nema" change shopOnline; any other string leaves it unchanged.
	/// </summary>
	public void checkInternet(string arg)
	{
		if(arg=="ima")
		{
			shopOnline=true;
		}
		else if(arg=="nema")
		{
			shopOnline=false;
		}
	}

	/// <summary>
	/// Example: an arg holding the first and third package names, joined by '#', splits into two
	/// entries and sets fb and vk. Names must match exactly. An empty arg yields one empty entry
	/// and so takes the no-service layout.
	/// </summary>
	public void SetShareOptions(string arg)
	{
		bool fb=false,vk=false,tw=false;
		string[] packages=arg.Split(new string[] { "#" }, System.StringSplitOptions.None);
		for(int i=0;i<packages.Length;i++)
		{
			if(packages[i]=="com.facebook.katana")
			{
				fb=true;
			}
			if(packages[i]=="com.twitter.android")
			{
				tw=true;
			}
			if(packages[i]=="com.vkontakte.android")
			{
				vk=true;
			}
		}
		// Each branch applies the same change to the plain buttons and the 1-suffixed buttons.
		// With two services, gallery and default sit at x ±1.675 and the service buttons at ±0.54.
		// With one service, they sit at ±1.25 and the service is centred at 0. With none, they sit
		// at ±0.625. When all three are present, no branch matches and both sets keep their
		// current state.
		if(fb && vk && !tw)
		{
			twshare.gameObject.SetActive(false);
			fbShare.gameObject.SetActive(true);
			vkShare.gameObject.SetActive(true);
			
			galerySave.localPosition=new Vector3(-1.675f,-0.75f,0f);
			shareDef.localPosition=new Vector3(1.675f,-0.75f,0f);
			fbShare.localPosition=new Vector3(-0.54f,-0.92f,0f);
			vkShare.localPosition=new Vector3(0.54f,-0.92f,0f);

			twshare1.gameObject.SetActive(false);
			fbShare1.gameObject.SetActive(true);
			vkShare1.gameObject.SetActive(true);
			
			galerySave1.localPosition=new Vector3(-1.675f,-0.75f,0f);
			shareDef1.localPosition=new Vector3(1.675f,-0.75f,0f);
			fbShare1.localPosition=new Vector3(-0.54f,-0.92f,0f);
			vkShare1.localPosition=new Vector3(0.54f,-0.92f,0f);
		}
		else if(fb && tw && !vk)
		{
			vkShare.gameObject.SetActive(false);
			fbShare.gameObject.SetActive(true);
			twshare.gameObject.SetActive(true);
			
			galerySave.localPosition=new Vector3(-1.675f,-0.75f,0f);
			shareDef.localPosition=new Vector3(1.675f,-0.75f,0f);
			fbShare.localPosition=new Vector3(-0.54f,-0.92f,0f);
			twshare.localPosition=new Vector3(0.54f,-0.92f,0f);

			vkShare1.gameObject.SetActive(false);
			fbShare1.gameObject.SetActive(true);
			twshare1.gameObject.SetActive(true);
			
			galerySave1.localPosition=new Vector3(-1.675f,-0.75f,0f);
			shareDef1.localPosition=new Vector3(1.675f,-0.75f,0f);
			fbShare1.localPosition=new Vector3(-0.54f,-0.92f,0f);
			twshare1.localPosition=new Vector3(0.54f,-0.92f,0f);
		}
		else if(!fb && tw && vk)
		{
			vkShare.gameObject.SetActive(true);
			fbShare.gameObject.SetActive(false);
			twshare.gameObject.SetActive(true);
			
			galerySave.localPosition=new Vector3(-1.675f,-0.75f,0f);
			shareDef.localPosition=new Vector3(1.675f,-0.75f,0f);
			vkShare.localPosition=new Vector3(-0.54f,-0.92f,0f);
			twshare.localPosition=new Vector3(0.54f,-0.92f,0f);

			vkShare1.gameObject.SetActive(true);
			fbShare1.gameObject.SetActive(false);
			twshare1.gameObject.SetActive(true);
			
			galerySave1.localPosition=new Vector3(-1.675f,-0.75f,0f);
			shareDef1.localPosition=new Vector3(1.675f,-0.75f,0f);
			vkShare1.localPosition=new Vector3(-0.54f,-0.92f,0f);
			twshare1.localPosition=new Vector3(0.54f,-0.92f,0f);
		}
		else if(fb && !tw && !vk)
		{
			vkShare.gameObject.SetActive(false);
			fbShare.gameObject.SetActive(true);
			twshare.gameObject.SetActive(false);
			
			galerySave.localPosition=new Vector3(-1.25f,-0.85f,0f);
			shareDef.localPosition=new Vector3(1.25f,-0.85f,0f);
			fbShare.localPosition=new Vector3(0f,-0.92f,0f);
			
			vkShare1.gameObject.SetActive(false);
			fbShare1.gameObject.SetActive(true);
			twshare1.gameObject.SetActive(false);
			
			galerySave1.localPosition=new Vector3(-1.25f,-0.85f,0f);
			shareDef1.localPosition=new Vector3(1.25f,-0.85f,0f);
			fbShare1.localPosition=new Vector3(0f,-0.92f,0f);
		}
		else if(!fb && !tw && vk)
		{
			vkShare.gameObject.SetActive(true);
			fbShare.gameObject.SetActive(false);
			twshare.gameObject.SetActive(false);
			
			galerySave.localPosition=new Vector3(-1.25f,-0.85f,0f);
			shareDef.localPosition=new Vector3(1.25f,-0.85f,0f);
			vkShare.localPosition=new Vector3(0f,-0.92f,0f);
			
			vkShare1.gameObject.SetActive(true);
			fbShare1.gameObject.SetActive(false);
			twshare1.gameObject.SetActive(false);
			
			galerySave1.localPosition=new Vector3(-1.25f,-0.85f,0f);
			shareDef1.localPosition=new Vector3(1.25f,-0.85f,0f);
			vkShare1.localPosition=new Vector3(0f,-0.92f,0f);
		}
		else if(!fb && !vk && tw)
		{
			vkShare.gameObject.SetActive(false);
			fbShare.gameObject.SetActive(false);
			twshare.gameObject.SetActive(true);
			
			galerySave.localPosition=new Vector3(-1.25f,-0.85f,0f);
			shareDef.localPosition=new Vector3(1.25f,-0.85f,0f);
			twshare.localPosition=new Vector3(0f,-0.92f,0f);

			vkShare1.gameObject.SetActive(false);
			fbShare1.gameObject.SetActive(false);
			twshare1.gameObject.SetActive(true);
			
			galerySave1.localPosition=new Vector3(-1.25f,-0.85f,0f);
			shareDef1.localPosition=new Vector3(1.25f,-0.85f,0f);
			twshare1.localPosition=new Vector3(0f,-0.92f,0f);
		}
		else if(!fb && !tw && !vk)
		{
			vkShare.gameObject.SetActive(false);
			fbShare.gameObject.SetActive(false);
			twshare.gameObject.SetActive(false);
			
			galerySave.localPosition=new Vector3(-0.625f,-0.92f,0f);
			shareDef.localPosition=new Vector3(0.625f,-0.92f,0f);

			vkShare1.gameObject.SetActive(false);
			fbShare1.gameObject.SetActive(false);
			twshare1.gameObject.SetActive(false);
			
			galerySave1.localPosition=new Vector3(-0.625f,-0.92f,0f);
			shareDef1.localPosition=new Vector3(0.625f,-0.92f,0f);
		}
	}

	/// <summary>
	/// Only "turnOn" and "turnOff" act; any other argument does nothing.
	/// </summary>
	public void CallStateListenerUnity(string callArg) 
	{ 
		if(callArg == "turnOn") 
		{ 
			pS.VolumeUp();
		} 
		if(callArg == "turnOff") 
		{ 
			pS.VolumeDown();
		} 
	}
	
	public static bool systemSoundOn = true;
	
	void Update()
	{

		// Only the first true slot is handled on each key release.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(showedScreenOrDialog[0])
			{
				Debug.Log("ESCAPE!!!!");
				// Example: at the start menu, Escape opens the exit dialog and moves front to slot
				// 10. A second Escape closes it and returns to slot 0.
				exitGameDialog.gameObject.SetActive(true);
				
				showedScreenOrDialog[0]=false;
				showedScreenOrDialog[10]=true;
			}
			else if(showedScreenOrDialog[1])
			{
				progressSaveScreen.gameObject.SetActive(false);
				startMenuScreen.gameObject.SetActive(true);
				
				showedScreenOrDialog[0]=true;
				showedScreenOrDialog[1]=false;
			}
			else if(showedScreenOrDialog[2])
			{
				// Escape during play does not leave the game. It opens the exit-session dialog,
				// makes slot 21 front, and clears GuessWord.gameInProgress; slot 21's branch sets
				// that flag back on close.
				showedScreenOrDialog[2]=false;
				showedScreenOrDialog[2]=false;
				showedScreenOrDialog[21]=true;
				GuessWord.gameInProgress=false;
				exitSessionDialog.gameObject.SetActive(true);
			}
			else if(showedScreenOrDialog[3])
			{
				int rankIndex=PlayerPrefs.GetInt("currentRank"+PlayerPrefs.GetString("language","Engleski"),0);


				// Below rank 15 the win/lose screen returns to progress. At 15 or more the new
				// rank is held at 15, and the high-score dialog shows once, guarded by a stored
				// flag; while it shows, its slot 14 is the front one.
				if(rankIndex<15)
				{
					youWonLostScreen.gameObject.SetActive(false);
					progressSaveScreen.gameObject.SetActive(true);
					
					showedScreenOrDialog[1]=true;
					showedScreenOrDialog[3]=false;
				}
				else
				{
					PlayerPrefs.SetInt("newRank"+PlayerPrefs.GetString("language","Engleski"),15);
					progressSaveScreen.gameObject.SetActive(true);
					if(PlayerPrefs.GetInt("HLOI",0)==0)
					{
						highScoreDialog.gameObject.SetActive(true);
						PlayerPrefs.SetInt("HLOI",1);
						showedScreenOrDialog[14]=true;
					}
					youWonLostScreen.gameObject.SetActive(false);
					
					// Example: at rank 17 with HLOI already 1, the dialog stays hidden, so slot 1
					// becomes true.
					showedScreenOrDialog[1]=!highScoreDialog.gameObject.activeSelf;
					showedScreenOrDialog[3]=false;
				}
			}
			else if(showedScreenOrDialog[4])
			{
				if(shopFromStart)
				{
					startMenuScreen.gameObject.SetActive(true);
					shopScreen.gameObject.SetActive(false);
					shopBackStart.gameObject.SetActive(false);
					
					showedScreenOrDialog[0]=true;
					showedScreenOrDialog[4]=false;
					
					shopFromStart=false;
				}
				else if(shopFromSettings)
				{
					settingsScreen.gameObject.SetActive(true);
					shopScreen.gameObject.SetActive(false);	
					shopBackSettings.gameObject.SetActive(false);
					
					showedScreenOrDialog[5]=true;
					showedScreenOrDialog[4]=false;
					
					shopFromSettings=false;
				}
				else if(shopFromProgress)
				{
					// Returning from the shop to progress resets this language's newRank to
					// currentRank.
					int rankIndex=PlayerPrefs.GetInt("currentRank"+PlayerPrefs.GetString("language","Engleski"),0);
					PlayerPrefs.SetInt ("newRank"+PlayerPrefs.GetString("language","Engleski"),rankIndex);
					
					progressSaveScreen.gameObject.SetActive(true);
					shopScreen.gameObject.SetActive(false);
					shopBackProgress.gameObject.SetActive(false);
					
					showedScreenOrDialog[1]=true;
					showedScreenOrDialog[4]=false;
					
					shopFromProgress=false;
				}
			}
			else if(showedScreenOrDialog[5])
			{
				startMenuScreen.gameObject.SetActive(true);
				settingsScreen.gameObject.SetActive(false);
				
				showedScreenOrDialog[0]=true;
				showedScreenOrDialog[5]=false;
			}
			else if(showedScreenOrDialog[6])
			{
				languageScreen.gameObject.SetActive(false);
				settingsScreen.gameObject.SetActive(true);

				showedScreenOrDialog[5]=true;
				showedScreenOrDialog[6]=false;
			}
			else if(showedScreenOrDialog[7])
			{
				settingsScreen.gameObject.SetActive(true);
				aboutScreen.gameObject.SetActive(false);
				
				showedScreenOrDialog[5]=true;
				showedScreenOrDialog[7]=false;
			}
			else if(showedScreenOrDialog[8])
			{
				aboutScreen.gameObject.SetActive(true);
				privacyPolicyScreen.gameObject.SetActive(false);

				showedScreenOrDialog[8]=false;
				showedScreenOrDialog[7]=true;
			}
			else if(showedScreenOrDialog[9])
			{
				aboutScreen.gameObject.SetActive(true);
				creditsScreen.gameObject.SetActive(false);

				showedScreenOrDialog[9]=false;
				showedScreenOrDialog[7]=true;
			}
			else if(showedScreenOrDialog[10])
			{
				exitGameDialog.gameObject.SetActive(false);
				
				showedScreenOrDialog[0]=true;
				showedScreenOrDialog[10]=false;
			}
			else if(showedScreenOrDialog[11])
			{
				startMenuScreen.gameObject.SetActive(true);
				doYouLikeGameDialog.gameObject.SetActive(false);
				
				showedScreenOrDialog[0]=true;
				showedScreenOrDialog[11]=false;
			}
			else if(showedScreenOrDialog[12])
			{
				startMenuScreen.gameObject.SetActive(true);
				rateDialog.gameObject.SetActive(false);

				showedScreenOrDialog[0]=true;
				showedScreenOrDialog[12]=false;
			}
			else if(showedScreenOrDialog[13])
			{
				newRecordDialog.gameObject.SetActive(false);

				showedScreenOrDialog[13]=false;
				showedScreenOrDialog[1]=true;
			}
			else if(showedScreenOrDialog[14])
			{
				highScoreDialog.gameObject.SetActive(false);
				
				showedScreenOrDialog[14]=false;
				showedScreenOrDialog[1]=true;
			}
			else if(showedScreenOrDialog[15])
			{
				// Escape on the save dialog does not go back: it starts play through PM.playGame
				// and makes slot 2 front.
				gameScreen.gameObject.SetActive(true);
				progressSaveScreen.gameObject.SetActive(false);

				saveDialog.gameObject.SetActive(false);
				
				PM.playGame();
				
				showedScreenOrDialog[15]=false;
				showedScreenOrDialog[2]=true;
			}
			else if(showedScreenOrDialog[16])
			{
				// Closing this dialog goes back to the progress screen under it.
				notEnoughSavesDialog.gameObject.SetActive(false);

				showedScreenOrDialog[16]=false;
				showedScreenOrDialog[1]=true;
			}
			else if(showedScreenOrDialog[17])
			{
				alreadySavedDialog.gameObject.SetActive(false);

				showedScreenOrDialog[1]=true;
				showedScreenOrDialog[17]=false;
			}
			else if(showedScreenOrDialog[18])
			{
				mediumLevelDialog.gameObject.SetActive(false);
				// Game time runs at normal speed again before the game becomes front.
				Time.timeScale=1;

				showedScreenOrDialog[2]=true;
				showedScreenOrDialog[18]=false;
			}
			else if(showedScreenOrDialog[19])
			{
				hardLevelDialog.gameObject.SetActive(false);
				Time.timeScale=1;

				showedScreenOrDialog[2]=true;
				showedScreenOrDialog[19]=false;
			}
			else if(showedScreenOrDialog[20])
			{
				// Front returns to the shop, whose screen was left untouched by this dialog.
				noOffersAvailableDialog.gameObject.SetActive(false);
				
				showedScreenOrDialog[4]=true;
				showedScreenOrDialog[20]=false;
			}
			else if(showedScreenOrDialog[21])
			{
				exitSessionDialog.gameObject.SetActive(false);
				
				// Escape on this dialog resumes the session that was paused when the dialog
				// opened.
				GuessWord.gameInProgress=true;
				showedScreenOrDialog[21]=false;
				showedScreenOrDialog[2]=true;
			}
			else if(showedScreenOrDialog[22])
			{
				resetDialg.gameObject.SetActive(false);
				
				showedScreenOrDialog[22]=false;
				showedScreenOrDialog[5]=true;
			}
			else if(showedScreenOrDialog[23])
			{
				specialDialog.gameObject.SetActive(false);
				GuessWord.gameInProgress=true;
				
				showedScreenOrDialog[23]=false;
				showedScreenOrDialog[2]=true;
			}
		}
	}
}
