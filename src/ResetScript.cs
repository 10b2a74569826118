/*
 * Runs a yes/no reset dialog and, on yes, wipes PlayerPrefs but keeps the settings and the
 * progress of every language except the current one. Taps use the same check as the other screens:
 * the press and the release must hit the same collider. Both buttons hide the dialog and swap
 * showedScreenOrDialog flags 22 and 5; only yes then calls ResetAllProgress.
 */
using UnityEngine;

public class ResetScript : MonoBehaviour {
	public Transform yesButton, noButton, resetDialog;
	private Transform tempTransform;
	/// <summary>
	/// Suffixes for per-language keys such as "HighScore" plus name. The position in this array is
	/// compared with the stored FLAG index, so the order and the count of 13 must match the sizes
	/// used in ResetAllProgress.
	/// </summary>
	private string[] languages = { "Engleski", "Francuski", "Spanski", "Ruski", "Bugarski", "Hrvatski", "Nemacki", "Madjarski", "Italijanski", "Litvanski", "Poljski", "Portugalski", "Srpski" };

	void Start () {	
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			tempTransform = null;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);		
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.transform!=null)
				{
					tempTransform = hit.transform;
				}
			}
		}
		
		
		
		if(Input.GetMouseButtonUp(0))
		{	
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);		
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{		
				if(hit.transform==tempTransform)
				{
					if(hit.transform==noButton){
						resetDialog.gameObject.SetActive(false);
						SystemExitAndroid.showedScreenOrDialog[22]=false;
						SystemExitAndroid.showedScreenOrDialog[5]=true;
					}
					
					if(hit.transform==yesButton){	
						SystemExitAndroid.showedScreenOrDialog[22]=false;
						SystemExitAndroid.showedScreenOrDialog[5]=true;
						resetDialog.gameObject.SetActive(false);
						ResetAllProgress();
					}
				}				
			}
		}
	}
	
	/// <summary>
	/// Every value to keep is read before DeleteAll, because nothing can be read back afterwards,
	/// and then written again.
	/// </summary>
	private void ResetAllProgress(){
		int noseviI = PlayerPrefs.GetInt("NOS", 1);
		string firstWordForVideoName = PlayerPrefs.GetString("FWV", "000");
		int skinInShop = PlayerPrefs.GetInt("SS", 0);
		int backgroundUsed = PlayerPrefs.GetInt("BU", 0);	
		int indexForCurrentLanguage = PlayerPrefs.GetInt("FLAG", 0);
		string sound = PlayerPrefs.GetString("sound", "True");
		string music = PlayerPrefs.GetString("music", "True");
		string notif = PlayerPrefs.GetString("notif", "True");
		
		// Three slots per language: current, new and saved rank. Language k uses indices 3k to
		// 3k+2, so with FLAG 2 the slots 6, 7 and 8 are read but never written back.
		int[] allRanks = new int[13*3];
		for (int i=0;i<allRanks.Length;i+=3) {
			allRanks[i]=PlayerPrefs.GetInt("currentRank"+languages[i/3], 0);
			allRanks[i+1]=PlayerPrefs.GetInt("newRank"+languages[i/3], 0);
			allRanks[i+2]=PlayerPrefs.GetInt("savedRank"+languages[i/3], -1);
		}
		string language = PlayerPrefs.GetString("language", "Engleski");
		
		int[] allScores = new int[13];
		for (int i=0;i<allScores.Length;i++) {
			allScores[i] = PlayerPrefs.GetInt("HighScore"+languages[i], 0);
		}
		int specijalBoja = PlayerPrefs.GetInt("SPEC", 0);
		
		PlayerPrefs.DeleteAll();
		
		PlayerPrefs.SetInt("SPEC", specijalBoja);
		PlayerPrefs.SetString("language", language);
		
		for (int i=0;i<allScores.Length;i++) {
			// Skipping the current language leaves its high score absent, so later reads get the
			// default 0; every other language keeps its score.
			if(i!=indexForCurrentLanguage)
			PlayerPrefs.SetInt("HighScore"+languages[i], allScores[i]);
		}
		
		for (int i=0;i<allRanks.Length;i+=3) {
			if(i/3!=indexForCurrentLanguage){
				Debug.Log(i/3);
				PlayerPrefs.SetInt("currentRank"+languages[i/3], allRanks[i]);
				PlayerPrefs.SetInt("newRank"+languages[i/3], allRanks[i+1]);
				PlayerPrefs.SetInt("savedRank"+languages[i/3], allRanks[i+2]);
			}
		}
		
		PlayerPrefs.SetString("notif", notif);
		PlayerPrefs.SetString("sound", sound);
		PlayerPrefs.SetString("music", music);
		// FL, tuta and CHL are written as 1 instead of being restored, and the three difficulty
		// arrays are stored empty.
		PlayerPrefs.SetInt("FL",1);
		PlayerPrefs.SetInt("BU", backgroundUsed);
		PlayerPrefs.SetInt("SS", skinInShop);
		PlayerPrefs.SetInt("FLAG", indexForCurrentLanguage);
		PlayerPrefs.SetString("FWV", firstWordForVideoName);
		PlayerPrefs.SetInt("NOS", noseviI);
		PlayerPrefs.SetInt("tuta",1);
		PlayerPrefs.SetInt("CHL",1);
		
		PlayerPrefsX.SetIntArray("easyArray", new int[0]);
		PlayerPrefsX.SetIntArray("mediumArray", new int[0]);
		PlayerPrefsX.SetIntArray("hardArray", new int[0]);
	}
}
