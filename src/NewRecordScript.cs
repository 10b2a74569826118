/*
 * When enabled, it marks screen 13 shown and screen 1 not shown in SystemExitAndroid's shared flag
 * array. It picks platform icons by the stored "FLAG" index and a rank sprite and text by the
 * language-specific "newRank" key, and calls ZustaviZvuk on the current character's track before
 * playing sound 26 and restarting that track with PustiZvukSaKasnjenjem. Update pairs a press with
 * a release on the same collider. The close button deletes the Share folder and reverses the
 * flags. The share and save buttons start a coroutine that writes a numbered 768x1024 PNG from
 * rTexture, then a coroutine that passes the stored path to the Android activity.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class NewRecordScript : MonoBehaviour {
	public Transform gameLayout,newRecordLayout,wonLostLayout, iksButton,shareButton,shareToFacebook,shareToTwitter,saveToGalery;
	public PlaySounds pS;
	public RenderTexture rTexture;
	public Sprite[] sprites;
	public SpriteRenderer sRender;
	public Sprite[] iOS,android,wPS;
	public SpriteRenderer iOSRender,androidRender,wpsRender;

	public TextMesh tMesh,worm,dog,neanderthal,philosopher,cyborg,levelText,imageSavedText;

	private Transform tempTransform;
	public Camera mainCamera;
	// Use this for initialization
	private string tempPath=string.Empty;
	void Start () {
	
	}
	void OnEnable()
	{
		// Index 13 is set and index 1 cleared here, and the close button reverses both, so the two
		// places must stay in step.
		SystemExitAndroid.showedScreenOrDialog[1]=false;
		SystemExitAndroid.showedScreenOrDialog[13]=true;
		// FLAG indexes all three platform arrays, so each needs at least FLAG+1 entries; the value
		// is 0 when nothing is stored.
		int newFlag=PlayerPrefs.GetInt("FLAG",0);
		iOSRender.sprite=iOS[newFlag];
		androidRender.sprite=android[newFlag];
		wpsRender.sprite=wPS[newFlag];
		// The key is "newRank" plus the stored language, for example "newRankEngleski" when no
		// language is stored. The value indexes sprites and also chooses the text.
		int newLevel=PlayerPrefs.GetInt("newRank"+PlayerPrefs.GetString("language","Engleski"),0);
		sRender.sprite=sprites[newLevel];
		tMesh.text=vratiText(newLevel);
		if(PlayerPrefs.GetString("music","True")=="True")
		{
			
			// karakteri selects one of four tracks: 1 or 2 gives 0, 0 or 5 gives 23, 4 or 7 gives
			// 25, and 3 or 6 gives 24. Any other value matches none.
			if(SetRandomCharacterMainScreen.karakteri==1||SetRandomCharacterMainScreen.karakteri==2)
			{
				pS.ZustaviZvuk(0);
			}
			if(SetRandomCharacterMainScreen.karakteri==0||SetRandomCharacterMainScreen.karakteri==5)
			{
				pS.ZustaviZvuk(23);
			}
			if(SetRandomCharacterMainScreen.karakteri==4||SetRandomCharacterMainScreen.karakteri==7)
			{
				pS.ZustaviZvuk(25);
			}
			if(SetRandomCharacterMainScreen.karakteri==3||SetRandomCharacterMainScreen.karakteri==6)
			{
				pS.ZustaviZvuk(24);
			}
		}
		if(PlayerPrefs.GetString("sound","True")=="True")
		{
			Debug.Log("PUSTA GUSTA");
			pS.ZustaviZvuk(15);
			pS.PustiZvuk(26);
		}
		// The same character-to-track mapping is applied again after sound 26, with 4 passed as
		// the second argument.
		if(PlayerPrefs.GetString("music","True")=="True")
		{
			
			if(SetRandomCharacterMainScreen.karakteri==1||SetRandomCharacterMainScreen.karakteri==2)
			{
				pS.PustiZvukSaKasnjenjem(0,4);
			}
			if(SetRandomCharacterMainScreen.karakteri==0||SetRandomCharacterMainScreen.karakteri==5)
			{
				pS.PustiZvukSaKasnjenjem(23,4);
			}
			if(SetRandomCharacterMainScreen.karakteri==4||SetRandomCharacterMainScreen.karakteri==7)
			{
				pS.PustiZvukSaKasnjenjem(25,4);
			}
			if(SetRandomCharacterMainScreen.karakteri==3||SetRandomCharacterMainScreen.karakteri==6)
			{
				pS.PustiZvukSaKasnjenjem(24,4);
			}
		}
	}
	/// <summary>
	/// Only ranks 1, 4, 7, 10 and 13 fill levelText's "[LVL NAME]" placeholder; for example, rank 7
	/// puts in neanderthal.text. Any other rank returns levelText unchanged, because the else
	/// branch replaces the placeholder with itself.
	/// </summary>
	string vratiText(int i)
	{
		if(i==1)
		{
			return levelText.text.Replace("[LVL NAME]",worm.text);
		}else if(i==4)
		{
			return levelText.text.Replace("[LVL NAME]",dog.text);
		}else if(i==7)
		{
			return levelText.text.Replace("[LVL NAME]",neanderthal.text);
		}else if(i==10)
		{
			return levelText.text.Replace("[LVL NAME]",philosopher.text);
		}else if(i==13)
		{
			return levelText.text.Replace("[LVL NAME]",cyborg.text);
		}else
		{
			return levelText.text.Replace("[LVL NAME]","[LVL NAME]");
		}
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			tempTransform = null;
			Ray ray = mainCamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit) && hit.transform != null) {
				tempTransform = hit.transform;
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			Ray ray = mainCamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				if (hit.transform == tempTransform) {
					// The Share folder is deleted with all its files, so the next share numbering
					// in SaveScreenShot starts again at Hangman0.
					if (hit.transform == iksButton) {
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.ZustaviZvuk(26);}
						newRecordLayout.gameObject.SetActive(false);
						if(Directory.Exists(Application.persistentDataPath+"/Share"))
						{
							Directory.Delete(Application.persistentDataPath+"/Share", true);
						}
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(10);}
						SystemExitAndroid.showedScreenOrDialog[13]=false;
						SystemExitAndroid.showedScreenOrDialog[1]=true;
					}
					if (hit.transform == shareButton) {
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(10);}
						// Both coroutines start in the same frame. ShareImage reads the tempPath
						// field after a 0.2 s wait, while SaveScreenShot sets that field after the
						// end of this frame, so the wait is what lets the Android call see the new
						// file's path.
						StartCoroutine(SaveScreenShot("Share"));
						StartCoroutine(ShareImage("ShareImage",tempPath));
					}
					if (hit.transform == shareToFacebook) {
						Debug.Log ("FLURRY-------> "+"_Share_Facebook_NoviRekordEkran");
						// In the editor the Android call is skipped; on device, the activity's
						// FlrryFromUnity method receives the event name.
						if(!Application.isEditor){
							using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
							{
								using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
								{
									obj_Activity.Call("FlrryFromUnity", new object[]{"_Share_Facebook_NoviRekordEkran"});
								}
							}
						}
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(10);}
						StartCoroutine(SaveScreenShot("Share"));
						StartCoroutine(ShareImage("ShareFB",tempPath));
					}
					if (hit.transform == shareToTwitter) {
						Debug.Log ("FLURRY-------> "+"_Share_Twitter_NoviRekordEkran");
						if(!Application.isEditor){
							using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
							{
								using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
								{
									obj_Activity.Call("FlrryFromUnity", new object[]{"_Share_Twitter_NoviRekordEkran"});
								}
							}
						}
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(10);}
						StartCoroutine(SaveScreenShot("Share"));
						StartCoroutine(ShareImage("ShareTW",tempPath));
					}
					if (hit.transform == saveToGalery) {
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(10);}
						Debug.Log (Time.deltaTime);
						// The PNG is written at the end of this frame, and RefreshGalery waits 1.5
						// s before passing tempPath and imageSavedText's text to SaveToastImg.
						StartCoroutine(SaveScreenShot("ScreenShots"));
						StartCoroutine(RefreshGalery());
					}
				}
			}
		}
	}
	IEnumerator RefreshGalery()
	{
		yield return new WaitForSeconds(1.5f);
		Debug.Log (Time.deltaTime);
		if(!Application.isEditor){
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("SaveToastImg", new object[]{imageSavedText.text,tempPath});
				}
			}
		}
	}
	IEnumerator ShareImage(string function, string url)
	{	
		yield return new WaitForSeconds(0.2f);
		if(!Application.isEditor){
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call(function, new object[]{tempPath});
				}
			}
		}
	}
	IEnumerator SaveScreenShot(string folder)
	{
		Debug.Log("BIAHFUIGA");
		// Waiting for the end of the frame lets rendering finish before the pixels are read.
		yield return new WaitForEndOfFrame();
		if(!System.IO.Directory.Exists(Application.persistentDataPath+"/"+folder))
		{
			System.IO.Directory.CreateDirectory(Application.persistentDataPath+"/"+folder);
		}
		// ReadPixels reads from the active render texture, so rTexture is made active for the read
		// and reset to null afterwards. The fixed 768x1024 rect expects rTexture to be at least
		// that size.
		RenderTexture.active = rTexture;
		Texture2D hitTex=new Texture2D(768,1024,TextureFormat.RGB24,false);
		hitTex.ReadPixels(new Rect(0,0,768,1024),0,0);
		hitTex.Apply();
		RenderTexture.active=null;
		byte[] fileData=hitTex.EncodeToPNG();
		int PomNum=0;
		// Finds the lowest unused number: with Hangman0.png and Hangman1.png present, PomNum ends
		// at 2, which is also stored under "ImageNumForShare".
		while(File.Exists(Application.persistentDataPath+"/"+folder+"/Hangman"+PomNum+".png"))
		{
			PomNum++;
		}
		PlayerPrefs.SetInt("ImageNumForShare",PomNum);
		string path=Application.persistentDataPath+"/"+folder+"/Hangman"+PomNum+".png";
		tempPath=path;
		File.WriteAllBytes(path,fileData);
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(0.2f);
		// Unity textures are not released by garbage collection alone, so hitTex is destroyed once
		// the file has been written.
		Destroy(hitTex);

	}
}
