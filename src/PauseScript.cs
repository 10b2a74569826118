/*
 * Keeps the pause dialog's controls in step with the "music" and "sound" PlayerPrefs strings:
 * OnEnable shows child 0 of a toggle when its value is "True" and child 1 otherwise. Resume flips
 * flags 21 and 2, sets GuessWord.gameInProgress and hides the dialog. Exit resets the current
 * language's rank to 0, calls GW.GuessWrong and replaces the game screen with the progress screen.
 * Both toggles go through turnMusicSoundOnOff, which flips and saves the stored string.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
	public Transform pauseDialog,resumeButton,musicButton,soundButton,gameScreen,progressScreen,exitSessionButton;
	public PlaySounds pS;
	public GuessWord GW;
	private Transform tempTransform;
	bool musicOffOn=true;
	bool soundOffOn=true;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable()
	{
		// bool.Parse reads the "True" or "False" written by bool.ToString, ignoring case. Any
		// other stored string throws a FormatException.
		musicOffOn=bool.Parse(PlayerPrefs.GetString("music","True"));
		if(!musicOffOn)
		{
			musicButton.GetChild(0).gameObject.SetActive(false);
			musicButton.GetChild(1).gameObject.SetActive(true);
		}else
		{
			musicButton.GetChild(0).gameObject.SetActive(true);
			musicButton.GetChild(1).gameObject.SetActive(false);
		}
		soundOffOn=bool.Parse(PlayerPrefs.GetString("sound","True"));
		if(!soundOffOn)
		{
			soundButton.GetChild(0).gameObject.SetActive(false);
			soundButton.GetChild(1).gameObject.SetActive(true);
		}else
		{
			soundButton.GetChild(0).gameObject.SetActive(true);
			soundButton.GetChild(1).gameObject.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			tempTransform = null;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit) && hit.transform != null) {
				tempTransform = hit.transform;
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				if (hit.transform == tempTransform) {
					if (hit.transform == resumeButton) {
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(1);}
						SystemExitAndroid.showedScreenOrDialog[21]=false;
						SystemExitAndroid.showedScreenOrDialog[2]=true;
						GuessWord.gameInProgress=true;
						pauseDialog.gameObject.SetActive(false);
					}
					if (hit.transform == exitSessionButton) {
						SystemExitAndroid.showedScreenOrDialog[21]=false;
						SystemExitAndroid.showedScreenOrDialog[2]=false;
						SystemExitAndroid.showedScreenOrDialog[1]=true;
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.ZustaviZvuk(3);pS.ZustaviZvuk(6);}
						// The rank for the current language is zeroed before GuessWrong runs, so
						// that call sees rank 0.
						PlayerPrefs.SetInt("newRank"+PlayerPrefs.GetString("language","Engleski"),0);
						GW.GuessWrong();
						gameScreen.gameObject.SetActive(false);
						progressScreen.gameObject.SetActive(true);
						pauseDialog.gameObject.SetActive(false);
					}
					if(hit.transform == musicButton)
					{
						turnMusicSoundOnOff(musicButton,"music");
						// The click sound checks the value just saved by the toggle. Turning sound
						// off is therefore silent, and turning it on plays the click.
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(10);}
					}
					if(hit.transform == soundButton)
					{
						turnMusicSoundOnOff(soundButton,"sound");
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(10);}
					}
				}
			}
		}
	}
	/// <summary>
	/// Reads the stored flag, swaps which child is visible and writes the opposite value back as
	/// "True" or "False". Turning music off calls ZustaviZvuk on all four tracks (0, 24, 23, 25)
	/// whatever the character. Turning it on calls PustiZvuk only for the track mapped from
	/// karakteri, for example 25 when karakteri is 4.
	/// </summary>
	private void turnMusicSoundOnOff(Transform xxx,string type)
	{
			bool staljeOnOff=bool.Parse(PlayerPrefs.GetString(type,"True"));
			if(staljeOnOff)
			{
				xxx.GetChild(0).gameObject.SetActive(false);
				xxx.GetChild(1).gameObject.SetActive(true);
				staljeOnOff=false;
				if(type=="music")
				{
				pS.ZustaviZvuk(0);
				pS.ZustaviZvuk(24);
				pS.ZustaviZvuk(23);
				pS.ZustaviZvuk(25);
				}
			}else
			{
				xxx.GetChild(0).gameObject.SetActive(true);
				xxx.GetChild(1).gameObject.SetActive(false);
				staljeOnOff=true;
				if(type=="music")
				{
					if(SetRandomCharacterMainScreen.karakteri==1||SetRandomCharacterMainScreen.karakteri==2)
					{
						pS.PustiZvuk(0);
					}
					if(SetRandomCharacterMainScreen.karakteri==0||SetRandomCharacterMainScreen.karakteri==5)
					{
						pS.PustiZvuk(23);
					}
					if(SetRandomCharacterMainScreen.karakteri==4||SetRandomCharacterMainScreen.karakteri==7)
					{
						pS.PustiZvuk(25);
					}
					if(SetRandomCharacterMainScreen.karakteri==3||SetRandomCharacterMainScreen.karakteri==6)
					{
						pS.PustiZvuk(24);
					}
				}
			}
			PlayerPrefs.SetString(type,staljeOnOff.ToString());
	}
}
