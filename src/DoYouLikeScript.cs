/*
 * Shows a yes/no question screen. Yes leads to the rate screen and no leads back to the main
 * screen. Each answer plays sound 10 when "sound" is "True" and moves the active mark in
 * SystemExitAndroid.showedScreenOrDialog from entry 11 to entry 12 or to entry 0. A click counts
 * only when the press and release hit the same collider.
 */
using UnityEngine;

public class DoYouLikeScript : MonoBehaviour 
{
	public Transform yesButton;
	public Transform noButton;
	public Transform doYouLikeScreen;
	public Transform rateScreen;
	public Transform mainScreen;
	private Transform tempTransform;
	public PlaySounds pS;

	// Use this for initialization
	void Start () 
	{
		// Start runs only once per component, so entry 11 is marked active on the first activation
		// but not when the screen is shown again later.
		SystemExitAndroid.showedScreenOrDialog [0] = false;
		SystemExitAndroid.showedScreenOrDialog [11] = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0)) 
		{
			tempTransform = null;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if(hit.transform != null) 
				{
					tempTransform = hit.transform;
				}
			}
		}
		
		if(Input.GetMouseButtonUp(0)) 
		{
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
            RaycastHit hit;
            if ( Physics.Raycast (ray, out hit) && hit.transform == tempTransform)
            {

				// Both branches switch screens before the sound plays, so the flags end up the
				// same whether sound is on or off.
				if(hit.transform == yesButton) 
				{
					rateScreen.gameObject.SetActive(true);
					doYouLikeScreen.gameObject.SetActive(false);
					if(PlayerPrefs.GetString("sound", "True")=="True")
					{
						pS.PustiZvuk(10);
					}
					SystemExitAndroid.showedScreenOrDialog[12] = true;
					SystemExitAndroid.showedScreenOrDialog[11] = false;
				}

				if(hit.transform == noButton) 
				{
					mainScreen.gameObject.SetActive(true);
					doYouLikeScreen.gameObject.SetActive(false);
					if(PlayerPrefs.GetString("sound", "True")=="True")
					{
						pS.PustiZvuk(10);
					}
					SystemExitAndroid.showedScreenOrDialog[0] = true;
					SystemExitAndroid.showedScreenOrDialog[11] = false;
				}
            }
		}
		
	}
}
