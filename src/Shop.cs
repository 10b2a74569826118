/*
 * Runs a shop panel whose buttons are plain colliders: Update raycasts from the main camera on
 * press and on release, and acts only when both rays hit the same button. Button taps call named
 * methods on the current Android activity through the UnityPlayer class, and back buttons switch
 * to another screen and update flags in SystemExitAndroid. The public methods
 * VideoCheckedInAndroid, RewardVideoWatched and ShoppingFinished each take one string and change
 * state. The last two add a save to the "NOS" count and refresh its label. OnEnable reads the
 * three-character "FWV" string to hide buttons, and ShoppingFinished writes it back, so both share
 * FWV.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

	public Transform videoButton;

	public Transform facebookButton;
	public Transform twitterButton;
	public Transform youtubeButton;

	public Transform shareButton;

	public Transform backButton;
	public Transform shopBackButton;
	public Transform shopBackProgressButton;

	public Transform shopLayout;
	public Transform startMenuLayout;
	public Transform settingsScreen;
	public Transform progressScreen;

	/// <summary>
	/// Starts false and changes only in VideoCheckedInAndroid; while false, the video button opens
	/// noOffersAvailableDialog instead of requesting a video.
	/// </summary>
	private bool videoAwailable;

	public PlaySounds pS;

	public Transform noOffersAvailableDialog;

	public Animator anim;

	public TextMesh noOfSaves;

	/// <summary>
	/// Cached from PlayerPrefs in OnEnable; a '1' at index 0, 1 or 2 hides facebookButton,
	/// twitterButton or youtubeButton. It must hold at least three characters, or the indexing here
	/// and in ShoppingFinished throws.
	/// </summary>
	private string FWV;

	void Start () {

	}

	void OnEnable () {
		// youtubeButton is shown only when the stored "LNG" value is "3"; this runs before the FWV
		// checks, so a set third flag still hides it.
		if ( PlayerPrefs.GetString ("LNG", "0") == "3" )
			youtubeButton.gameObject.SetActive (true);
		else
			youtubeButton.gameObject.SetActive (false);

		FWV = PlayerPrefs.GetString ("FWV", "000");

		// With facebookButton hidden, twitterButton takes over its local position so no gap is
		// left.
		if (FWV [0] == '1') {
			facebookButton.gameObject.SetActive (false);
			twitterButton.localPosition = new Vector3 (facebookButton.localPosition.x, facebookButton.localPosition.y, facebookButton.localPosition.z);
		}

		if (FWV [1] == '1') {
			twitterButton.gameObject.SetActive (false);
		}

		if (FWV [2] == '1') {
			youtubeButton.gameObject.SetActive (false);
		}

		// With "NOS" never stored the count defaults to 1, giving the label "x1".
		noOfSaves.text = "x" + PlayerPrefs.GetInt ("NOS", 1).ToString ();

		// Re-requested on every enable; videoAwailable keeps its previous value until
		// VideoCheckedInAndroid changes it.
		CheckForVideoInAndroid ();
	}

	/// <summary>
	/// Transform under the pointer at the last press, or null if the press hit nothing; a release
	/// acts only on this same transform.
	/// </summary>
	private Transform tempTransform;

	/// <summary>
	/// Replaces the single character at position; position must lie inside word, or Remove throws.
	/// </summary>
	string changeCharacterInString(string word, int position, char character) {
		word = word.Remove( position, 1 );
		return word.Insert( position, character.ToString() );
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// Cleared first, so a press on empty space cannot let a later release trigger a button
			// pressed earlier.
			tempTransform = null;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit)) {
				if (hit.transform != null) {
					tempTransform = hit.transform;
				}
			}
		}

		if (Input.GetMouseButtonUp (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit)) {
				// Dragging off a button before release cancels the tap; each branch below compares
				// against one button, so only the hit one runs.
				if (hit.transform == tempTransform) {
					if (hit.transform == videoButton) {
						// Sound plays only when the stored "sound" value is exactly "True"; an
						// unset value defaults to "True".
						if (PlayerPrefs.GetString ("sound", "True") == "True") {
							pS.PustiZvuk (10);
						}

						if (videoAwailable) {
							// Android calls are skipped in the editor.
							if (!Application.isEditor) {
								using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
									using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
										jo.Call ("ShowVideoAds");
									}
								}
							}
						} else {
							// The dialog opens in place of a video, and showedScreenOrDialog entry
							// 4 is cleared and entry 20 set to record it.
							noOffersAvailableDialog.gameObject.SetActive (true);
							SystemExitAndroid.showedScreenOrDialog [4] = false;
							SystemExitAndroid.showedScreenOrDialog [20] = true;
						}
					}

					// The facebook, twitter, youtube and share buttons each pass a different fixed
					// string to the activity's ShopFromUnity method; youtubeButton passes "vk",
					// the string ShoppingFinished matches for it.
					if (hit.transform == facebookButton) {
						if (PlayerPrefs.GetString ("sound", "True") == "True") {
							pS.PustiZvuk (10);
						}

						if (!Application.isEditor) {
							using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
								using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
									jo.Call ("ShopFromUnity", "facebook");
								}
							}
						}
					}

					if (hit.transform == twitterButton) {
						if (PlayerPrefs.GetString ("sound", "True") == "True") {
							pS.PustiZvuk (10);
						}

						if (!Application.isEditor) {
							using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
								using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
									jo.Call ("ShopFromUnity", "twitter");
								}
							}
						}
					}

					if (hit.transform == youtubeButton) {
						if (PlayerPrefs.GetString ("sound", "True") == "True") {
							pS.PustiZvuk (10);
						}

						if (!Application.isEditor) {
							using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
								using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
									jo.Call ("ShopFromUnity", "vk");
								}
							}
						}
					}

					if (hit.transform == shareButton) {
						if (PlayerPrefs.GetString ("sound", "True") == "True") {
							pS.PustiZvuk (10);
						}

						if (!Application.isEditor) {
							using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
								using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
									jo.Call ("ShopFromUnity", "share");
								}
							}
						}
					}

					// Each of the three back buttons shows a different screen, clears its own
					// SystemExitAndroid flag and entry 4 of showedScreenOrDialog, and sets that
					// screen's entry.
					if (hit.transform == backButton) {
						startMenuLayout.gameObject.SetActive (true);
						backButton.gameObject.SetActive (false);
						shopLayout.gameObject.SetActive (false);
						SystemExitAndroid.shopFromStart = false;

						if (PlayerPrefs.GetString ("sound", "True") == "True") {
							pS.PustiZvuk (1);
						}

						SystemExitAndroid.showedScreenOrDialog [0] = true;
						SystemExitAndroid.showedScreenOrDialog [4] = false;
					}

					if (hit.transform == shopBackButton) {
						settingsScreen.gameObject.SetActive (true);
						shopBackButton.gameObject.SetActive (false);
						shopLayout.gameObject.SetActive (false);
						SystemExitAndroid.shopFromSettings = false;

						if (PlayerPrefs.GetString ("sound", "True") == "True") {
							pS.PustiZvuk (1);
						}

						SystemExitAndroid.showedScreenOrDialog [5] = true;
						SystemExitAndroid.showedScreenOrDialog [4] = false;
					}

					if (hit.transform == shopBackProgressButton) {
						shopBackProgressButton.gameObject.SetActive (false);
						shopLayout.gameObject.SetActive (false);
						progressScreen.gameObject.SetActive (true);

						// Copies the rank stored under "currentRank" plus the current "language"
						// value into the matching "newRank" key, using 0 when none is stored.
						int rank = PlayerPrefs.GetInt ("currentRank" + PlayerPrefs.GetString ("language", "Engleski"), 0);
						PlayerPrefs.SetInt ("newRank" + PlayerPrefs.GetString ("language", "Engleski"), rank);
						SystemExitAndroid.shopFromProgress = false;

						if (PlayerPrefs.GetString ("sound", "True") == "True") {
							pS.PustiZvuk (1);
						}

						SystemExitAndroid.showedScreenOrDialog [1] = true;
						SystemExitAndroid.showedScreenOrDialog [4] = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Makes a call with no result read here; videoAwailable changes only when
	/// VideoCheckedInAndroid is called.
	/// </summary>
	void CheckForVideoInAndroid() {
		if (!Application.isEditor) {
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("CheckForVideoFromUnity");
				}
			}
		}
	}

	/// <summary>
	/// Ignores arg and adds one save: with "NOS" unset the count goes from the default 1 to 2 and
	/// the label shows "x2".
	/// </summary>
	public void RewardVideoWatched(string arg) {
		int noAvSaves = PlayerPrefs.GetInt ("NOS", 1);
		noAvSaves++;
		PlayerPrefs.SetInt ("NOS", noAvSaves);

		noOfSaves.text = "x" + PlayerPrefs.GetInt ("NOS", 1).ToString ();
		SystemExitAndroid.blinkBalance = true;
	}

	/// <summary>
	/// Only the exact string "true" marks a video available; any other value, including "True" or
	/// null, clears it.
	/// </summary>
	public void VideoCheckedInAndroid(string arg) {
		if (arg == "true")
			videoAwailable = true;
		else
			videoAwailable = false;

		Debug.Log ("UNITY--------->VIDEO AVAILABLE: " + videoAwailable);
	}

	/// <summary>
	/// Rebuilds the facebook and twitter flags of FWV from which buttons are still visible and keeps
	/// the vk flag; vk sets only its own. Each call also grants one save, including for an
	/// unmatched arg such as "share", which rewrites FWV unchanged.
	/// </summary>
	public void ShoppingFinished(string argFromAndroidStudio) {
		// activeInHierarchy is false when the button or any parent is inactive. Example: FWV "000"
		// with twitterButton visible becomes "100" and twitter moves into facebook's slot; with it
		// hidden it becomes "110".
		if (argFromAndroidStudio == "facebook") {
			if (twitterButton.gameObject.activeInHierarchy) {
				FWV = "10" + FWV [2];

				twitterButton.localPosition = new Vector3 (facebookButton.localPosition.x, facebookButton.localPosition.y, facebookButton.localPosition.z);
			} else  
				FWV = "11" + FWV [2];
			
			facebookButton.gameObject.SetActive (false);
		}

		// Mirrors the facebook case: FWV "000" becomes "010" with facebookButton visible and "110"
		// with it hidden.
		if (argFromAndroidStudio == "twitter") {
			FWV = "11" + FWV [2];
			if (facebookButton.gameObject.activeInHierarchy)
				FWV = "01" + FWV [2];
			else
				FWV = "11" + FWV [2];

			twitterButton.gameObject.SetActive (false);
		}

		if (argFromAndroidStudio == "vk") {
			// Only index 2 changes, so "100" becomes "101".
			FWV = changeCharacterInString (FWV, 2, '1');
			youtubeButton.gameObject.SetActive (false);
		}

		// The rewritten FWV is saved before the reward, so the next OnEnable hides the same
		// buttons.
		PlayerPrefs.SetString ("FWV", FWV);
		int noAvSaves = PlayerPrefs.GetInt ("NOS", 1);
		noAvSaves++;
		PlayerPrefs.SetInt ("NOS", noAvSaves);

		noOfSaves.text = "x" + PlayerPrefs.GetInt ("NOS", 1).ToString ();
		SystemExitAndroid.blinkBalance = true;
	}
}
