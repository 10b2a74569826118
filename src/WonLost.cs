using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WonLost : MonoBehaviour {
	
	public SetRandomCharacterMainScreen sRCMS;
	public Transform anlien;
	public Sprite[] sprites;

	public Transform nextText;
	public Transform shareText;
	public Transform nextButton;
	public Transform progressLayout;
	public Transform winLostLayout;
	public Transform moreInfoButton;
	public Transform startScreen;
	public Transform highestDialog;
	public Transform shareButton;
	private Transform tempTransform;
	public Transform cloudText;
	public Transform cloudTitle;
	public Transform cloudBackground;

	public Animator anim;

	private bool temp = true;
	private float time;

	public Transform nextButtonTransform;
	public Transform shareButtonTransform;
	public Animator animNext;
	public Animator animShare;
	public PlaySounds pS;

	private string[] redovi = new string[3]{string.Empty, string.Empty, string.Empty};
	private int redID=0;
	public GameObject wordLetterPrefab;
	public GameObject lettersParentObject;

	void OnEnable()
	{

		if(PlayerPrefs.GetString("language", "Engleski")=="Portugalski" || PlayerPrefs.GetString("language", "Engleski")=="Ruski" || PlayerPrefs.GetString("language", "Engleski")=="Spanski")
		{
			nextText.transform.localPosition= new Vector3(-0.455f, 0.018f, 0);
			shareText.transform.localPosition= new Vector3(-0.445f, 0.018f, 0);
		}
        else
        {
			nextText.transform.localPosition = new Vector3(-0.375f, 0.018f, 0);
			shareText.transform.localPosition = new Vector3(-0.375f, 0.018f, 0);
		}

		if(PlayerPrefs.GetString("sound", "True")=="True")
		{
			pS.PustiZvuk(11);
			pS.ZustaviZvuk(14);
		}

		int numberBladeUsed = PlayerPrefs.GetInt("BU", 0);
		if(numberBladeUsed <5)
		{
			PlayerPrefs.SetInt("BU",numberBladeUsed+1);
		}
        
		temp = true;
		shareButtonTransform.gameObject.SetActive(false);
		nextButtonTransform.gameObject.SetActive(false);
		cloudText.gameObject.SetActive(false);
		cloudBackground.gameObject.SetActive(false);
		cloudTitle.gameObject.SetActive(false);
		anlien.GetChild(0).GetComponent<SpriteRenderer>().sprite=sprites[PlayerPrefs.GetInt("currentRank"+PlayerPrefs.GetString("language","Engleski"),0)];
		anlien.transform.localPosition=new Vector3(5.05f,-3,0);
		anim.speed=0.5f;
		time = 1.1f;
		anim.SetBool("finished",false);
		redovi[0]=string.Empty;
		redovi[1]=string.Empty;
		redovi[2]=string.Empty;

		if(lettersParentObject.transform.childCount>0)
		{
			foreach (Transform letterParent in lettersParentObject.transform) 
			{
				Destroy(letterParent.gameObject);
			}
		}

		CalculateAndSeparate(AddLetterPrefabs.contentToLoadFromXml);
		addLetterHolders(redovi[0], 3.5f);
		if (redovi[1].Length > 0) {
			addLetterHolders(redovi[1], 3.0f);
		}
		if (redovi[2].Length > 0)
		{
			addLetterHolders(redovi[2], 2.5f);
		}

		

	}

	IEnumerator finishThisShit()
    {

		cloudText.gameObject.SetActive(true);
		cloudTitle.gameObject.SetActive(true);
		cloudBackground.gameObject.SetActive(true);

		if (PlayerPrefs.GetString("sound", "True") == "True") {
			pS.PustiZvuk (12);
		}

		yield return new WaitForSeconds(0.4f);
		shareButtonTransform.gameObject.SetActive(true);
		animShare.SetBool("shareAnim",true);
		yield return new WaitForSeconds(0.2f);

		if (PlayerPrefs.GetString("sound", "True") == "True") {
			pS.PustiZvuk (16);
		}

		yield return new WaitForSeconds(0.4f);
		nextButtonTransform.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		animNext.SetBool("nextAnim",true);

		if (PlayerPrefs.GetString("sound", "True") == "True") {
			pS.PustiZvukSaKasnjenjem (13, 0.2f);
		}
    }

	void Update()
    {

		if (temp)
		{
			if (time > 0)
			{
				anim.speed += Time.deltaTime;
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
			tempTransform = null;

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			// Check if we are hovering over our collider
			if (Physics.Raycast(ray, out hit) && hit.transform != null)
			{

				tempTransform = hit.transform;
			}
		}

		if (Input.GetMouseButtonUp(0))
		{

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			// Check if we are hovering over our collider
			if (Physics.Raycast(ray, out hit))
			{

				if (hit.transform == tempTransform)
				{

					if (hit.transform == nextButton)
					{
						Debug.Log("FLURRY------->_Next_FunFactEkran");
#if UNITY_ANDROID
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jo.Call("FlrryFromUnity", "_Next_FunFactEkran");
                                }
                            }
                        }
#endif
#if UNITY_ANDROID
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jo.Call("ShowInterstitialAds1");
                                }
                            }
                        }
#endif
						if (PlayerPrefs.GetInt ("currentRank" + PlayerPrefs.GetString ("language", "Engleski"), 0) < 15 || PlayerPrefs.GetInt("WS", 0) == 0)
                        {
							SystemExitAndroid.showedScreenOrDialog [1] = true;
							SystemExitAndroid.showedScreenOrDialog [3] = false;
							winLostLayout.gameObject.SetActive (false);
							progressLayout.gameObject.SetActive (true);

						}
                        else
                        {
							PlayerPrefs.SetInt ("newRank" + PlayerPrefs.GetString ("language", "Engleski"), 15);

							if(PlayerPrefs.GetInt("HLOI", 0)==0)
                            {
								SystemExitAndroid.showedScreenOrDialog[14] = true;
								highestDialog.gameObject.SetActive(true);
								PlayerPrefs.SetInt("HLOI", 1);
							}

							SystemExitAndroid.showedScreenOrDialog [1] = !highestDialog.gameObject.activeSelf;
							SystemExitAndroid.showedScreenOrDialog [3] = false;
							progressLayout.gameObject.SetActive (true);
							winLostLayout.gameObject.SetActive (false);

						}

						if(PlayerPrefs.GetString("sound", "True")=="True")
						{
							pS.PustiZvuk(1);
						}

						sRCMS.SetRandomBckgrndAndChrctr ();
					}

					if (hit.transform == moreInfoButton)
					{

#if UNITY_ANDROID
						if (!Application.isEditor)
						{
							using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
							{
								using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
								{
									jo.Call("OpenURL", AddLetterPrefabs.urlToLoadFromXml);
								}
							}
						}
#endif
					}


					if (hit.transform == shareButton)
					{
						Debug.Log("FLURRY------->_Share_FunFactEkran");
#if UNITY_ANDROID
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jo.Call("FlrryFromUnity", "_Share_FunFactEkran");
                                }
                            }
                        }
#endif


						if(PlayerPrefs.GetString("sound", "True")=="True")
						{
							pS.PustiZvuk(1);
						}
						
						
						
#if UNITY_ANDROID
						if (!Application.isEditor)
						{
							using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
							{
								using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
								{
									jo.Call("ShareApp", PlayerPrefs.GetInt("FLAG", 0));
								}
							}
						}
#endif
					}




				}
			}

		}

	}

	public void CalculateAndSeparate(string x)
    {
		string arg = x;
		string[] words = arg.Split(new string[] { "\r\n", "\n", " " }, System.StringSplitOptions.None);
	    redID = 0;
		float maxRowLenght = 5.6f;
		float tempRowLenght = 0;
		for (int i=0;i < words.Length;i++)
        {

			if(tempRowLenght + LenghtOfWord1(words[i])>maxRowLenght)
            {
				tempRowLenght = LenghtOfWord1(words[i]) + 0.4f;
				redID++;				
				redovi[redID] += words[i] + " ";
			}
			else
            {
				tempRowLenght += LenghtOfWord1(words[i]) + 0.4f;
				redovi[redID] += words[i] + " ";
			}
        }

		if(redovi[0] != string.Empty)
        {
			redovi[0] = redovi[0].Remove(redovi[0].Length - 1);
		}
		if (redovi[1] != string.Empty)
		{
			redovi[1] = redovi[1].Remove(redovi[1].Length - 1);
		}
		if (redovi[2] != string.Empty)
		{
			redovi[2] = redovi[2].Remove(redovi[2].Length - 1);
		}

	}


	private float LenghtOfWord1(string word)
	{

		float tempLenghtOfContainer = 0.38f;
		float tempFiledsDistance = 0.10f;

		return (word.Length * tempLenghtOfContainer + (word.Length - 1) * tempFiledsDistance);

	}

	private float NumberOfFields(string arg)
    {

		float tempVariable = 0;
		string[] words = arg.Split(new string[] { "\r\n", "\n", "’", "'", "," }, System.StringSplitOptions.None);
		for (int i = 0; i < words.Length; i++)
		{
			for (int j = 0; j < words[i].Length; j++)
			{
				tempVariable += 1f;
			}
		}
		return tempVariable;
	}


	private void addLetterHolders(string word, float row)
	{

		float counterForHorizontal = 0;

		if (NumberOfFields(word) % 2 == 0)
		{
			counterForHorizontal = -((NumberOfFields(word) / 2) * 0.43f - 0.215f);

		}
		else
		{

			counterForHorizontal = -((NumberOfFields(word) - 1) / 2) * 0.43f;
		}

		Vector3 position;

		for (int i = 0; i < word.Length; i++)
		{

			position = new Vector3(counterForHorizontal + i * 0.43f, row, 1);
			wordLetterPrefab.name = "JEDAN";
			wordLetterPrefab.GetComponent<ShowLetterForCustomKeyboard>().letter = word[i].ToString();

			if (word[i] != ' ')
			{

				if (!(word[i] == '\'') && !(word[i] == '’') && !(word[i] == '-') && !(word[i] == '&') && !(word[i] == ',') && !(word[i] == '?') && !(word[i] == '"') && !(word[i] == ':') && !(word[i] == '!'))
				{
					GameObject holder = Instantiate(wordLetterPrefab, position, Quaternion.identity) as GameObject;
					holder.transform.parent = lettersParentObject.transform;
				}
				else
				{

					if (word[i] == '-')
					{
						GameObject holder = Instantiate(wordLetterPrefab, position, Quaternion.identity) as GameObject;
						holder.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "-";
						holder.transform.GetChild(1).gameObject.SetActive(false);
						holder.transform.parent = lettersParentObject.transform;
					}
					else if (word[i] == '&')
					{
						GameObject holder = Instantiate(wordLetterPrefab, position, Quaternion.identity) as GameObject;
						holder.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "&";
						holder.transform.GetChild(1).gameObject.SetActive(false);
						holder.transform.parent = lettersParentObject.transform;
					}
					else if (word[i] == '?')
					{
						GameObject holder = Instantiate(wordLetterPrefab, position, Quaternion.identity) as GameObject;
						holder.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "?";
						holder.transform.GetChild(1).gameObject.SetActive(false);
						holder.transform.parent = lettersParentObject.transform;
					}
					else if (word[i] == '"')
					{
						GameObject holder = Instantiate(wordLetterPrefab, position, Quaternion.identity) as GameObject;
						holder.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "\"";
						holder.transform.GetChild(1).gameObject.SetActive(false);
						holder.transform.parent = lettersParentObject.transform;
					}
					else if (word[i] == '!')
					{
						GameObject holder = Instantiate(wordLetterPrefab, position, Quaternion.identity) as GameObject;
						holder.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "!";
						holder.transform.GetChild(1).gameObject.SetActive(false);
						holder.transform.parent = lettersParentObject.transform;
					}
					else if (word[i] == ':')
					{
						GameObject holder = Instantiate(wordLetterPrefab, position, Quaternion.identity) as GameObject;
						holder.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = ":";
						holder.transform.GetChild(1).gameObject.SetActive(false);
						holder.transform.parent = lettersParentObject.transform;
					}
					else if (word[i] == '’')
					{
						Debug.Log("YOLO");
						position = new Vector3(counterForHorizontal + i * 0.43f - 0.215f, row, 1);
						counterForHorizontal -= 0.43f;
						GameObject holder = Instantiate(wordLetterPrefab, position, Quaternion.identity) as GameObject;
						holder.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "'";
						holder.transform.GetChild(1).gameObject.SetActive(false);
						holder.transform.parent = lettersParentObject.transform;
					}
					else if (word[i] == '\'')
					{
						Debug.Log("WOLO");
						position = new Vector3(counterForHorizontal + i * 0.43f - 0.215f, row, 1);
						counterForHorizontal -= 0.43f;
						GameObject holder = Instantiate(wordLetterPrefab, position, Quaternion.identity) as GameObject;
						holder.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "'";
						holder.transform.GetChild(1).gameObject.SetActive(false);
						holder.transform.parent = lettersParentObject.transform;
					}
					else if (word[i] == ',')
					{
						position = new Vector3(counterForHorizontal + i * 0.43f - 0.115f, row, 1);
						counterForHorizontal -= 0.43f;
						GameObject holder = Instantiate(wordLetterPrefab, position, Quaternion.identity) as GameObject;
						holder.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = ",";
						holder.transform.GetChild(1).gameObject.SetActive(false);
						holder.transform.parent = lettersParentObject.transform;
					}
				}
			}
		}

	}

}
