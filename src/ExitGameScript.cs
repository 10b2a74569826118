/*
 * Confirms quitting the game. Yes hands the "notif" setting to the Android activity on device,
 * plays sound 10 when "sound" is "True" and calls Application.Quit. No hides the dialog, sets
 * SystemExitAndroid.showedScreenOrDialog entry 0 and clears entry 10. A click counts only when the
 * press and release hit the same collider.
 */
using UnityEngine;

public class ExitGameScript : MonoBehaviour 
{
	public Transform noButton;
	public Transform yesButton;
	public Transform exitGameDialog;
	private Transform tempTransform;
	public PlaySounds pS;
    
    // Update is called once per frame
	void Start() 
	{}
	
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
				
				if(hit.transform == yesButton) 
				{
					// Passes the stored "notif" string, "True" if it was never set, to the
					// activity's NotifEnabled method. This is skipped in the editor.
					if (!Application.isEditor)
					{
						using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
						{
							using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) 
							{
								jo.Call("NotifEnabled", new object[] {
									PlayerPrefs.GetString("notif", "True")
								});
							}
						}
					}
					if(PlayerPrefs.GetString("sound", "True")=="True")
					{
						pS.PustiZvuk(10);
					}

					// Application.Quit is ignored in the editor, so there Yes only plays the
					// sound.
					Application.Quit();
				}
				
				if(hit.transform == noButton) 
				{
					exitGameDialog.gameObject.SetActive(false);
					if(PlayerPrefs.GetString("sound", "True")=="True")
					{
						pS.PustiZvuk(10);
					}
					SystemExitAndroid.showedScreenOrDialog[0] = true;
					SystemExitAndroid.showedScreenOrDialog[10] = false;
				}
			}
		}
	}
}
