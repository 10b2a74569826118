/*
 * Closes a dialog when its OK button is clicked, meaning pressed and released on the same
 * collider. It resets Time.timeScale to 1, hides the dialog, plays sound 10 when "sound" is
 * "True", sets SystemExitAndroid.showedScreenOrDialog entry 2 and clears entries 18 and 19.
 */
using UnityEngine;

public class CloseDialogMediumHardScript : MonoBehaviour {

	public Transform dialog;
	public Transform okButton;
	private Transform tempTransform;
	public PlaySounds pS;

	
	// Update is called once per frame
	void Start() {}
	
	void Update () 
	{
		if(Input.GetMouseButtonDown(0)) {
			tempTransform = null;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if(hit.transform != null) {
					tempTransform = hit.transform;
				}
			}
		}
		
		if(Input.GetMouseButtonUp(0)) {
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
                RaycastHit hit;
                if ( Physics.Raycast (ray, out hit) && hit.transform == tempTransform)
                {
				if(hit.transform == okButton) 
				{	
					// Update keeps running while timeScale is 0, so this click still works while
					// the game is paused and is what resumes it.
					Time.timeScale=1;
					dialog.gameObject.SetActive(false);
					if(PlayerPrefs.GetString("sound", "True")=="True")
					{
						pS.PustiZvuk(10);
					}
					SystemExitAndroid.showedScreenOrDialog[2] = true;
					SystemExitAndroid.showedScreenOrDialog[18] = false;
					SystemExitAndroid.showedScreenOrDialog[19] = false;
				}
			}
		}
	}
}
