/*
 * Each frame it watches for a mouse press and a release over the same collider, and acts only when
 * both land on the new-game button. It then has the three linked components reset the letters, the
 * keyboard and the guess state, in that order. After that it shows the letter parent object and
 * hides the finished, layout, body-part and url objects. Because press and release must hit the
 * same transform, dragging off the button cancels the click.
 */
using UnityEngine;

public class NewGameButton : MonoBehaviour {
	public Transform newGameButton,LettersParentObject,
	gameFinished,shonjaLayout,antiShonjaLayout;
	public Transform bodyPartNo1,bodyPartNo2,bodyPartNo3,bodyPartNo4,
	bodyPartNo5,bodyPartNo6,bodyPartNo7,bodyPartNo8;
	public Transform urlHolder;
	private Transform tempTransform;
	public AddLetterPrefabs aLP;
	public AddLettersToKeyboards aLTK;
	public GuessWord gW;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// Cleared on every press, so a press that hits nothing can't pair with the target of
			// an earlier press.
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
					if (hit.transform == newGameButton) {
						aLP.SetLetters();
						aLTK.SetLettersToKeyboard();
						gW.setStartParams();
						antiShonjaLayout.gameObject.SetActive(false);
						LettersParentObject.gameObject.SetActive(true);
						gameFinished.gameObject.SetActive(false);
						shonjaLayout.gameObject.SetActive(false);
						// All eight body parts are hidden, so a new round starts with none of them
						// showing.
						bodyPartNo1.gameObject.SetActive(false);
						bodyPartNo2.gameObject.SetActive(false);
						bodyPartNo3.gameObject.SetActive(false);
						bodyPartNo4.gameObject.SetActive(false);
						bodyPartNo5.gameObject.SetActive(false);
						bodyPartNo6.gameObject.SetActive(false);
						bodyPartNo7.gameObject.SetActive(false);
						bodyPartNo8.gameObject.SetActive(false);
						urlHolder.gameObject.SetActive(false);
					}
				}
			}
		}
	}
}
