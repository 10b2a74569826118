/*
 * Drives the start menu. On start it may call the Android activity's ShowInterstitialAds, resets
 * this language's rank keys on a first run, and may show a one-time dialog. On enable it restores
 * the saved flag sprite and starts the menu clip. Update turns a press and release on the same 3D
 * collider into a button action: it swaps layouts, stops and starts clips through pS, and reports
 * to the activity. Each screen change is mirrored in the static
 * SystemExitAndroid.showedScreenOrDialog, so SystemExitAndroid.Start must have created that array
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class StartMenu : MonoBehaviour 
{
	public Transform playButton,settingsButton, shopButtton,achievementsButton,leaderBoardButton;
	public Transform startMenuLayout;
	public Transform progressLayout, settingsLayout, shopLayout;
	public Transform doYouLikeScreen;
	public Transform shopBackButton;
	public Sprite[] flagSprites;
	public SpriteRenderer flagHolder;
	public Transform tutaScreen;
	public PlaySounds pS;
	public GPlaySkripta gPS;
	
	/// <summary>
	/// Transform hit when the button went down. It is cleared at each press, so a hit left from an
	/// earlier press cannot match a later release.
	/// </summary>
	Transform tempTransform;
	
	void Start()
	{	


		// The Android bridge is skipped in the editor. On a device, both Java handles are disposed
		// when their using blocks end.
		if(!Application.isEditor)
		{
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
	        	using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
	        	{
					jo.Call("ShowInterstitialAds");
				}
			}
		}
		// Rank keys end with the language name, which defaults to "Engleski", so each language
		// keeps its own progress. A missing savedRank reads as -1 and resets currentRank and
		// newRank to 0 for that language; otherwise UI is set to 1.
		if(PlayerPrefs.GetInt("savedRank"+PlayerPrefs.GetString("language","Engleski"),-1)==-1)
		{
			PlayerPrefs.SetInt ("currentRank"+PlayerPrefs.GetString("language","Engleski"),0);
			PlayerPrefs.SetInt ("newRank"+PlayerPrefs.GetString("language","Engleski"),0);
		}
		else
		{
			PlayerPrefs.SetInt ("UI",1);
		}


		// BU defaults to 0. When it equals 5, the dialog is shown and BU becomes 6, so this check
		// cannot fire again on a later start.
		int b = PlayerPrefs.GetInt("BU", 0);
		if(b==5)
		{
			doYouLikeScreen.gameObject.SetActive(true);
			PlayerPrefs.SetInt("BU",b+1);
		}
	}

	void OnEnable()
	{

		// FLAG defaults to 0 and must be a valid index into flagSprites.
		int flagSpriteId = PlayerPrefs.GetInt("FLAG",0);
		flagHolder.sprite = flagSprites[flagSpriteId];


		// The sound setting is stored as a string. A missing key reads as "True", so sound counts
		// as on until it is set otherwise.
		if(PlayerPrefs.GetString("sound","True")=="True")
		{
			StartCoroutine(SoundOnStart(0.2f));
		}

	}

	/// <summary>
	/// After the delay, character id 0 picks clip index 3 and any other id picks 6. The Play,
	/// Settings and Shop actions stop that same index before starting clip 1.
	/// </summary>
	IEnumerator SoundOnStart(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if(SetRandomCharacterMainScreen.id==0)
		{
			pS.PustiZvuk (3);
		}
		else
		{
			pS.PustiZvuk (6);
		}
	}

	void Update()
	{
		// A release acts only if it hits the transform recorded here, so sliding off a button
		// before letting go does nothing.
		if(Input.GetMouseButtonDown(0))
		{
			tempTransform=null;
			Ray raycast = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit raycastHit;
			if(Physics.Raycast(raycast, out raycastHit))
			{	
				if(raycastHit.transform != null)
				{ 
					tempTransform=raycastHit.transform;
				}
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			Ray raycast = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit raycastHit;
			if(Physics.Raycast(raycast, out raycastHit))
			{	
				// tempTransform is the collider under this press, or null when the press hit
				// none.
				if(raycastHit.transform ==tempTransform)
				{ 
					// Example: a press and release on playButton with sound on stops the menu clip
					// and starts clip 1. It then reports the event and opens the tutorial if tuta
					// is 0; otherwise it opens the progress layout with slot 1 as front.
					if(raycastHit.transform == playButton)
					{
						if(PlayerPrefs.GetString("sound","True")=="True")
						{
							if( SetRandomCharacterMainScreen.id==0)
							{
								pS.ZustaviZvuk (3);
							}
							else
							{
								pS.ZustaviZvuk (6);
							}
						}
						if(PlayerPrefs.GetString("sound","True")=="True")
						{
							pS.PustiZvuk (1);
						}
						Debug.Log("FLURRY-------> _Play_pusteno_GlavniEkran");
						if(!Application.isEditor)
						{
							using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
							{
					        	using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					        	{
									jo.Call("FlrryFromUnity","_Play_pusteno_GlavniEkran");	
								}
							}
						}
						if(PlayerPrefs.GetInt("tuta",0)==0)
						{
							// The tutorial path clears slot 0 so Escape no longer treats the start
							// menu as front.
							SystemExitAndroid.calledFromSettings=false;
							tutaScreen.gameObject.SetActive(true);
							startMenuLayout.gameObject.SetActive(false);
							SystemExitAndroid.showedScreenOrDialog[0]=false;
						}
						else
						{
							progressLayout.gameObject.SetActive(true);
							startMenuLayout.gameObject.SetActive(false);
							SystemExitAndroid.showedScreenOrDialog[0]=false;
							SystemExitAndroid.showedScreenOrDialog[1]=true;
						}
					}
					if(raycastHit.transform == settingsButton)
					{
						Debug.Log("FLURRY-------> _settings_GlavniEkran");
						if(!Application.isEditor)
						{
							using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
							{
					        	using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					        	{
									jo.Call("FlrryFromUnity","_settings_GlavniEkran");	
								}
							}
						}


						settingsLayout.gameObject.SetActive(true);
						startMenuLayout.gameObject.SetActive(false);
						SystemExitAndroid.showedScreenOrDialog[5]=true;
						SystemExitAndroid.showedScreenOrDialog[0]=false;

						Debug.Log(SetRandomCharacterMainScreen.id);

						if(SetRandomCharacterMainScreen.id==0) 
						{
							pS.ZustaviZvuk (3);
						}
						else if(SetRandomCharacterMainScreen.id==1) 
						{
							pS.ZustaviZvuk (6);
						}
						else if(SetRandomCharacterMainScreen.id==2) 
						{
							pS.ZustaviZvuk (6);
						}
						else if(SetRandomCharacterMainScreen.id==3) 
						{
							pS.ZustaviZvuk (6);
						}
						if(PlayerPrefs.GetString("sound","True")=="True")
						{
							pS.PustiZvuk (1);
						}
					}
					if(raycastHit.transform == shopButtton)
					{
						// shopOnline is static and starts false, so the offline branch runs until
						// checkInternet has received "ima".
						if(SystemExitAndroid.shopOnline==true)
						{
							Debug.Log("FLURRY-------> _shop_GlavniEkran");
							if(!Application.isEditor)
							{
								using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
								{
						        	using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
						        	{
										jo.Call("FlrryFromUnity","_shop_GlavniEkran");	
									}
								}
							}

							shopLayout.gameObject.SetActive(true);
							shopBackButton.gameObject.SetActive(true);
							startMenuLayout.gameObject.SetActive(false);
							// shopFromStart tells the Escape handler to return to the start menu
							// when the shop closes.
							SystemExitAndroid.shopFromStart=true;
							SystemExitAndroid.showedScreenOrDialog[4]=true;
							SystemExitAndroid.showedScreenOrDialog[0]=false;
							if(SetRandomCharacterMainScreen.id==0)
							{
								pS.ZustaviZvuk (3);
							}
							else
							{
								pS.ZustaviZvuk (6);
							}
							if(PlayerPrefs.GetString("sound","True")=="True")
							{
								pS.PustiZvuk (1);
							}
						}
						else
						{
							// When offline, the activity is asked for its no-connection call and
							// clip 2 starts instead of the shop opening.
							if(!Application.isEditor)
							{
								using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
								{
						        	using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
						        	{
										jo.Call("noInternetConnection");	
									}
								}
							}
							if(PlayerPrefs.GetString("sound","True")=="True")
							{
								pS.PustiZvuk (2);
							}
						}
					}
					if(raycastHit.transform == achievementsButton)
					{
						Debug.Log("FLURRY-------> achievementsButton");
						if(PlayerPrefs.GetString("sound","True")=="True")
						{
							pS.PustiZvuk (1);
						}
						// The achievements and leaderboard buttons change no layout and no slot.
						gPS.PrikaziAchivmente();
					}
					if(raycastHit.transform == leaderBoardButton)
					{
						Debug.Log("FLURRY-------> leaderBoardButton");
						if(PlayerPrefs.GetString("sound","True")=="True")
						{
							pS.PustiZvuk (1);
						}
						gPS.ShowLeaderBoard(0);
					}
				}
			}
		}
	}
}
