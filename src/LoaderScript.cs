/*
 * Runs the loading screen. On start it calls the Android activity's Startovanunity method, then
 * shrinks the loader bar over time seconds, hides it and shows fullButton. A click on
 * continueButton, matched between press and release, loads the scene "Hangman Main Scene".
 * SetLanguageLoader sets the language sprite and saves the index for Localization, and
 * CallStateListenerUnity sets SystemExitAndroid.systemSoundOn from "turnOn" or "turnOff", ignoring
 * any other string.
 */
using UnityEngine;
using System.Collections;

public class LoaderScript : MonoBehaviour {

	public Transform loader;
	public float time;

	public Sprite[] sprites;
	public SpriteRenderer language;

	public Transform continueButton;
	public Transform fullButton;

	private Transform tempTransform;

	// Use this for initialization
	void Start () {

		using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				obj_Activity.Call("Startovanunity");
			}				
		}

		StartCoroutine(Loader(time));
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			tempTransform = null;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit) && hit.transform != null) 
			{
				tempTransform = hit.transform;
			}
		}
		
		
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				
				if(hit.transform == tempTransform && hit.transform == continueButton)
				{
					UnityEngine.SceneManagement.SceneManager.LoadScene("Hangman Main Scene");
				}
			}
		}
	
	}
	
	IEnumerator Loader(float seconds)
	{
		
		Debug.Log("************* Startovana korutina **************** a time.timescale je : "+Time.timeScale);
		for(int i =0; i<100; i++)
		{
			yield return new WaitForSeconds(seconds/100.0f);
			// Width falls by 0.14 per step, from 14 at i = 0 to 0.14 at i = 99; with time 5, each
			// of the 100 steps waits 0.05 s.
			loader.transform.localScale = new Vector3(14f - (0.14f*i),loader.transform.localScale.y,loader.transform.localScale.z);

		}
		Debug.Log("************* Izvrteo petlju  **************");
		loader.gameObject.SetActive(false);
		fullButton.gameObject.SetActive(true);
	}

	public void SetLanguageLoader(string arg)
	{
		// While FL is 0, the saved language has not yet been applied by Localization, so arg is
		// stored as LNG and FLAG; afterwards the saved FLAG is used instead.
		if(PlayerPrefs.GetInt("FL",0) == 0)
		{
			language.sprite = sprites[int.Parse(arg)];
			PlayerPrefs.SetString("LNG",arg);
			PlayerPrefs.SetInt("FLAG",int.Parse(arg));
		}else{
			language.sprite = sprites[PlayerPrefs.GetInt("FLAG",0)];
		}
	}

	public void CallStateListenerUnity(string callArg)
	{
		if(callArg == "turnOn")
		{
				Debug.Log("******** Loader Script -> CallStateListenerUnity **********");
				SystemExitAndroid.systemSoundOn = true;
		}
		if(callArg == "turnOff")
		{
				SystemExitAndroid.systemSoundOn = false;
		}
	}
}
