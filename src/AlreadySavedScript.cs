/*
 * Closes a dialog when a press and its release both land on the OK collider. Mouse-down records
 * the collider under the pointer. Mouse-up acts only if the same collider is hit again and that
 * collider is okButton. It then hides alreadySavedDialog, plays sound 10 if the "sound" preference
 * is "True", and sets two entries of SystemExitAndroid.showedScreenOrDialog.
 */
using UnityEngine;

public class AlreadySavedScript : MonoBehaviour {

	public Transform okButton;
	public Transform alreadySavedDialog;
	public PlaySounds pS;

	private Transform tempTransform;


	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

		//**** NEW INPUT ***
		if(Input.GetMouseButtonDown(0))
		{
			// Cleared on every press so that a press on empty space can't match a collider left
			// over from an earlier click.
			tempTransform = null;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.transform != null)
			{
				tempTransform = hit.transform;
			}
		}
		
		
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.transform == tempTransform)
			{
				if(hit.transform == okButton)
					{
					alreadySavedDialog.gameObject.SetActive(false);
					
						if(PlayerPrefs.GetString("sound", "True") == "True")
						{
							pS.PustiZvuk(10);
						}
					
						
						SystemExitAndroid.showedScreenOrDialog[1] = true; 
						SystemExitAndroid.showedScreenOrDialog[17] = false; 
				}
			}
		}
		
		//**** END OF NEW INPUT ***
		
	}
}
