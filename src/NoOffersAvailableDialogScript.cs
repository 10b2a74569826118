/*
 * A press and a release that both land on the OK button close the no-offers dialog and play sound
 * 10 when sound is on. They also swap the shared screen flags, marking index 4 shown and clearing
 * index 20.
 */
using UnityEngine;

public class NoOffersAvailableDialogScript : MonoBehaviour {
	public Transform noOffersAvailableDialog,okButton;
	public PlaySounds pS;
	private Transform tempTransform;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// Reset on each press, so a click counts only when the release hits the same transform
			// as this press.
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
					if (hit.transform == okButton) {
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(10);}
						noOffersAvailableDialog.gameObject.SetActive(false);
						SystemExitAndroid.showedScreenOrDialog[4]=true;
						SystemExitAndroid.showedScreenOrDialog[20]=false;
					}
				}
			}
		}
	}
}
