/*
 * Drives the screen held in newRecordLayout. On enable it picks flag sprites from the saved FLAG
 * index and fills in the level text. On each click, matched between press and release, it either
 * closes the screen or saves a capture of rTexture. Closing hides the layout and deletes the Share
 * folder under persistentDataPath. The share and gallery buttons start two coroutines in the same
 * frame: SaveScreenShot writes a PNG and stores its path in tempPath, and the Android call that
 * follows waits 0.2 s so that it reads the new path. Each button plays sound 10 only while the
 * "sound" preference is "True", its default.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class HighestIntelligenceScript : MonoBehaviour {

	public Transform gameLayout;
	public Transform newRecordLayout;
	public Transform wonLostLayout;

	public Transform iksButton;
	public Transform shareButton;
	public Transform shareToFacebook;
	public Transform shareToTwitter;
	public Transform saveToGalery;

	public PlaySounds pS;

	public RenderTexture rTexture;
	public Sprite[] iOS;
	public Sprite[] android;
	public Sprite[] wPS;
	public SpriteRenderer iOSRender;
	public SpriteRenderer androidRender;
	public SpriteRenderer wpsRender;
	public TextMesh tMesh;
	public TextMesh alien;
	public TextMesh levelText;

	public TextMesh imageSavedText;

	private Transform tempTransform;
	public Camera mainCamera;

	private string tempPath = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	void OnEnable()
	{
		// FLAG must be a valid index into all three sprite arrays; with no saved value, index 0 is
		// used.
		int flagNumber = PlayerPrefs.GetInt("FLAG",0);
		iOSRender.sprite = iOS[flagNumber];
		androidRender.sprite = android[flagNumber];
		wpsRender.sprite = wPS[flagNumber];
		// Every "[LVL NAME]" in levelText's text is replaced by alien's current text, and
		// levelText itself is left unchanged.
		tMesh.text = levelText.text.Replace("[LVL NAME]", alien.text);
	}
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0))
		{
			// Cleared first, so a press that hits nothing cannot match a later release.
			tempTransform = null;
			Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit) && hit.transform != null) 
			{
				tempTransform = hit.transform;
			}
		}


		if(Input.GetMouseButtonUp(0))
		{

			Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{

				if(hit.transform == tempTransform)
				{
					if(hit.transform == iksButton)
					{
						newRecordLayout.gameObject.SetActive(false);

						// Deleted recursively, together with every capture the share buttons saved
						// there.
						if (Directory.Exists(Application.persistentDataPath + "/" +"Share"))
						{
							Directory.Delete(Application.persistentDataPath + "/" +"Share",true);
						}

						if(PlayerPrefs.GetString("sound", "True") == "True")
						{
							pS.PustiZvuk(10);
						}
						SystemExitAndroid.showedScreenOrDialog[14] = false;
						SystemExitAndroid.showedScreenOrDialog[1] = true;
					}

					if(hit.transform == shareButton)
					{

						if(PlayerPrefs.GetString("sound", "True") == "True")
						{
							pS.PustiZvuk(10);
						}
						StartCoroutine(SaveScreenShot("Share"));
						StartCoroutine(ShareImage("ShareImage", tempPath));
					}

					if(hit.transform == shareToFacebook)
					{

						if(PlayerPrefs.GetString("sound", "True") == "True")
						{
							pS.PustiZvuk(10);
						}
						StartCoroutine(SaveScreenShot("Share"));
						StartCoroutine(ShareImage("ShareFB", tempPath));
					}

					if(hit.transform == shareToTwitter)
					{
						if(PlayerPrefs.GetString("sound", "True") == "True")
						{
							pS.PustiZvuk(10);
						}
						StartCoroutine(SaveScreenShot("Share"));
						StartCoroutine(ShareImage("ShareTW", tempPath));
					}

					if(hit.transform == saveToGalery)
					{
						if(PlayerPrefs.GetString("sound", "True") == "True")
						{
							pS.PustiZvuk(10);
						}
						StartCoroutine(SaveScreenShot("ScreenShots"));
						StartCoroutine(SaveToastImg());
					}
				}
			}
		}

	}

	/// <summary>
	/// Waits as ShareImage does, so that the activity gets the path of the picture just saved.
	/// </summary>
	IEnumerator SaveToastImg()
	{
		yield return new WaitForSeconds(0.2f);
		if (!Application.isEditor)
		{
			using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("SaveToastImg", imageSavedText.text, tempPath);
				}				
			}
		}
	}

	IEnumerator ShareImage(string function, string url)
	{
		yield return new WaitForSeconds(0.2f);
		if (!Application.isEditor)
		{
			using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call(function, tempPath);
				}				
			}
		}
	}

	IEnumerator SaveScreenShot(string folder)
	{
		Debug.Log("BIAHFUIGA");
		// Waiting for the end of the frame lets rendering finish before the pixels are read.
		yield return new WaitForEndOfFrame();

		if(!System.IO.Directory.Exists(Application.persistentDataPath + "/" + folder))
		{
			System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/" + folder);
		}
		// ReadPixels reads from the active RenderTexture, so rTexture is made active for the copy
		// and reset to null afterwards; the read covers 768 by 1024 pixels from its lower-left
		// corner.
		RenderTexture.active = rTexture;
		Texture2D hitTex = new Texture2D(768,1024,TextureFormat.ARGB32, false);
		hitTex.ReadPixels(new Rect(0,0,768f, 1024f), 0, 0);
		hitTex.Apply();
		RenderTexture.active = null;

		byte[] fileData = hitTex.EncodeToPNG();

		int PomNum = 0;
		// Picks the first unused number: with Hangman0.png and Hangman1.png present, the new file
		// is Hangman2.png.
		while(File.Exists(Application.persistentDataPath + "/" + folder + "/Hangman" + PomNum.ToString() + ".png"))
		{
			PomNum++;
		}
		PlayerPrefs.SetInt("ImageNumForShare", PomNum);

		string path = Application.persistentDataPath + "/" + folder + "/Hangman" + PomNum.ToString() + ".png";

		// Read later by ShareImage and SaveToastImg after their 0.2 s wait.
		tempPath = path;

		System.IO.File.WriteAllBytes(path,fileData);

		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(0.2f);
		Destroy(hitTex);

	}
}
