/*
 * Handles taps on the rate screen's two buttons. A tap counts only when the press and the release
 * raycast to the same collider, which is kept in tempTransform between frames. Either button
 * switches back to the main screen, plays sound 10 when the stored "sound" preference is "True",
 * and sets showedScreenOrDialog flags 0 and 12; the rate button also calls RateUs on the current
 * Android activity.
 */
using UnityEngine;

public class RateScript : MonoBehaviour {
	public Transform iksButton, rateButton, mainScreen, rateScreen;
	public PlaySounds pS;
	Transform tempTransform;		

	void Start () {	
		
	}
	
	
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			// Cleared on every press, so a press over empty space cannot pair with a release over
			// a button hit by an earlier press.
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
					
					if(hit.transform==iksButton){
						mainScreen.gameObject.SetActive(true);	
						rateScreen.gameObject.SetActive(false);
						if(PlayerPrefs.GetString("sound", "True")=="True")
						{
							pS.PustiZvuk(10);
						}
						SystemExitAndroid.showedScreenOrDialog[0]=true;
						SystemExitAndroid.showedScreenOrDialog[12]=false;
					}

					if(hit.transform==rateButton){						
						mainScreen.gameObject.SetActive(true);
						rateScreen.gameObject.SetActive(false);	
						if(PlayerPrefs.GetString("sound", "True")=="True")
						{
							pS.PustiZvuk(10);
						}
						SystemExitAndroid.showedScreenOrDialog[0]=true;
						SystemExitAndroid.showedScreenOrDialog[12]=false;
						
						// Skipped in the editor, where there is no Android activity; the using
						// blocks dispose both Java references after the call.
						if(!Application.isEditor){
							using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
							{
								using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
								{
									jo.Call("RateUs");
								}
							}
						}
					}
				}				
			}
		}
	}
}
