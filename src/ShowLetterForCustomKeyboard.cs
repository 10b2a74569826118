/*
 * Copies the inspector-set letter into the TextMesh on this object's first child at Start.
 */
using UnityEngine;

public class ShowLetterForCustomKeyboard : MonoBehaviour {

	public string letter;

	private Transform trans;

	void Start () {
		trans = transform;

		trans.transform.GetChild (0).GetComponent <TextMesh> ().text = letter.ToString ();
	}
}
