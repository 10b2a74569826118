/*
 * Handles the credits screen. A click, meaning press and release on the same collider, on the back
 * button returns to the about screen and swaps flags 9 and 7 in
 * SystemExitAndroid.showedScreenOrDialog. Either link button opens a fixed web page.
 */
using UnityEngine;


public class CreditsScript : MonoBehaviour {
	
	public Transform backButton;
	public Transform creditsScreen;
	public Transform aboutScreen;
	public Transform link1,link2;

	private Transform tempTransform;
	
	void Start () {
	
	}
	
		void Update () {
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
					
				if(hit.transform == backButton) 
				{
					aboutScreen.gameObject.SetActive(true);
					creditsScreen.gameObject.SetActive(false);
					SystemExitAndroid.showedScreenOrDialog[9] = false;
					SystemExitAndroid.showedScreenOrDialog[7] = true;

				}

				// Unlike the back button, the link buttons leave the screen and the flags as they
				// are; they only hand a URL to Application.OpenURL.
				if(hit.transform == link1) {
					Application.OpenURL("http://incompetech.com");
				}
				if(hit.transform == link2) {
					Application.OpenURL("http://creativecommons.org/licenses/by/3.0/");
				}
			}
		}
	}
}
