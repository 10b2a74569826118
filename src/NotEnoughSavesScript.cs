/*
 * Each time it is enabled, it places and scales the shop label for the stored language. Update
 * turns a matching press and release into the back or shop action. Back closes the dialog, flips
 * flags 16 and 1, and calls PM.ultimatePlayButton when SystemExitAndroid.continuePlayFlow is set.
 * Shop, when shopOnline is true, logs an event, clears continuePlayFlow, replaces the progress
 * screen with the shop and sets shopFromProgress. Otherwise it calls the Android activity's
 * noInternetConnection and plays sound 2.
 */
using UnityEngine;

public class NotEnoughSavesScript : MonoBehaviour {
	public Transform shopScreen,progressScreen,notEnoughSavesDialog,backButton,shopButton,shopBackButton;
	public PlaySounds pS;
	private Transform tempTransform;
	public Transform shopText;
	public ProgressMenu PM;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable()
	{
		// "Srpski" and "Litvanski" both use an x offset of -0.356, and every other language uses
		// -0.25. Only "Litvanski" narrows the x scale to 0.85.
		if(PlayerPrefs.GetString("language","Engleski")=="Srpski")
		{
			shopText.localPosition=new Vector3(-0.356f,0,0);
			shopText.localScale=new Vector3(0.9f,0.9f,0f);
		}else if(PlayerPrefs.GetString("language","Engleski")=="Litvanski")
		{
			shopText.localPosition=new Vector3(-0.356f,0,0);
			shopText.localScale=new Vector3(0.85f,0.9f,0f);
		}else
		{
			shopText.localPosition=new Vector3(-0.25f,0,0);
			shopText.localScale=new Vector3(0.9f,0.9f,0.9f);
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
					if (hit.transform == backButton) {
						notEnoughSavesDialog.gameObject.SetActive(false);
						if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(10);}
						SystemExitAndroid.showedScreenOrDialog[16]=false;
						SystemExitAndroid.showedScreenOrDialog[1]=true;
						// The dialog is hidden and the flags swapped first, so play resumes with
						// screen 1 already marked shown.
						if (SystemExitAndroid.continuePlayFlow) {
							PM.ultimatePlayButton ();
						}
					}
					if (hit.transform == shopButton) {
						if(SystemExitAndroid.shopOnline)
						{
							Debug.Log ("FLURRY-------> "+"_NoMoreSaves_Shop");
							if(!Application.isEditor){
								using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
								{
									using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
									{
										obj_Activity.Call("FlrryFromUnity", new object[]{"_NoMoreSaves_Shop"});
									}
								}
							}
							// Cleared so that the pending play flow, which the back button would
							// otherwise resume, ends when the shop opens.
							SystemExitAndroid.continuePlayFlow=false;
							shopScreen.gameObject.SetActive(true);
							shopBackButton.gameObject.SetActive(true);
							progressScreen.gameObject.SetActive(false);
							notEnoughSavesDialog.gameObject.SetActive(false);
							if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(10);}
							SystemExitAndroid.shopFromProgress=true;
							SystemExitAndroid.showedScreenOrDialog[4]=true;
							SystemExitAndroid.showedScreenOrDialog[16]=false;
						}else
						{
							if(!Application.isEditor){
								using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
								{
									using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
									{
										obj_Activity.Call("noInternetConnection");
									}
								}
							}
							// When the shop is offline, nothing on screen changes: the dialog
							// stays open and the flags are left as they were.
							if(PlayerPrefs.GetString("sound","True")=="True"){pS.PustiZvuk(2);}
						}
					}
				}
			}
		}
	}
}
