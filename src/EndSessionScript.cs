using UnityEngine;

/// <summary>
/// Dialog shown when leaving a game session; only the No button is handled here.
/// </summary>
public class EndSessionScript : MonoBehaviour 
{
	public Transform noButton;
	public Transform exitSessionDialog;
	public Transform gameScreen;
	public Transform progressScreen;
	private Transform tempTransform;
	public GuessWord GW;
    // Update is called once per frame
	void Start() {}
	
	void Update () 
	{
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
				// No resumes play: the dialog flag 21 is cleared, the game screen flag 2 is set
				// again and gameInProgress is restored before the dialog hides.
				if(hit.transform == noButton){
					SystemExitAndroid.showedScreenOrDialog[21]=false;

					SystemExitAndroid.showedScreenOrDialog[2] = true;
					GuessWord.gameInProgress=true;
					exitSessionDialog.gameObject.SetActive(false);
				}
			}
		}
	}
}
