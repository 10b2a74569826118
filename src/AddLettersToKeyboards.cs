using UnityEngine;

/// <summary>
/// Sets every key of the keyboard back to its letter, the first character of the key's name, in the
/// default colour, so the marks of the last round are gone: each time the game screen is enabled,
/// and when the new-round button asks.
/// </summary>
public class AddLettersToKeyboards : MonoBehaviour {

	public Transform keyboardParent;

	void OnEnable () {
		SetLettersToKeyboard ();
	}

	public void SetLettersToKeyboard () {
		foreach (Transform key in keyboardParent) {
			TextMesh letter = key.GetChild (0).GetComponent<TextMesh> ();
			letter.text = key.name [0].ToString ();
			letter.color = new Color (0.47f, 0.31f, 0.2f);
		}
	}
}
