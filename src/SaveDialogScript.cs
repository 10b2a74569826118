/*
 * Handles the save dialog shown over the progress screen, with the same
 * press-and-release-on-one-collider tap check. Back closes the dialog, returns to the game screen
 * and resumes through PM.playGame. Save first checks the stored "NOS" count: above 0 it calls
 * PM.SaveProgress and resumes, and otherwise it opens the notEnoughSaves panel.
 */
using UnityEngine;

public class SaveDialogScript : MonoBehaviour {
	
	public Transform backButton,saveButton, saveDialog, gameScreen, progressScren;
	public ProgressMenu PM;
	public PlaySounds pS;
	public Transform notEnoughSaves; 
	private Transform tempTransform;
	private bool shopFirstTime;

	void Start ()
	{
	
	}
	
	void OnEnable(){
		// Reset each time the dialog is shown, so an earlier save cannot keep the progress screen
		// open.
		shopFirstTime = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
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
						if(hit.transform ==backButton)
						{
							gameScreen.gameObject.SetActive(true);	
							progressScren.gameObject.SetActive(false);		
							saveDialog.gameObject.SetActive(false);
								if(PlayerPrefs.GetString("sound", "True")=="True")
								{
									pS.PustiZvuk(10);
								}
							PM.playGame();
							SystemExitAndroid.showedScreenOrDialog[15]=false;
							SystemExitAndroid.showedScreenOrDialog[2]=true;
						}
						
						
						if(hit.transform == saveButton)
						{
							// The default of 1 lets a player with no stored count save.
							if(PlayerPrefs.GetInt("NOS", 1)>0)
							{
								// When SS is 0 and the shop is online, the progress screen stays
								// active and flag 15 stays true, instead of switching to the game
								// screen.
								if(PlayerPrefs.GetInt("SS", 0)==0 && SystemExitAndroid.shopOnline){
									shopFirstTime=true;
								}
								PM.SaveProgress();
							
								SystemExitAndroid.showedScreenOrDialog[1]=false;
								SystemExitAndroid.showedScreenOrDialog[15]=true;
								PM.playGame();
								saveDialog.gameObject.SetActive(false);
								if(!shopFirstTime){
									gameScreen.gameObject.SetActive(true);
									SystemExitAndroid.showedScreenOrDialog[2]=true;
									progressScren.gameObject.SetActive(false);
									SystemExitAndroid.showedScreenOrDialog[15]=false;
								}
							}
							else
							{
								notEnoughSaves.gameObject.SetActive(true);
								saveDialog.gameObject.SetActive(false);	
								SystemExitAndroid.showedScreenOrDialog[15]=false;
								SystemExitAndroid.showedScreenOrDialog[16]=true;
							}
						}
				}
			}
		}
	}
	
}
