/*
 * Opens the hint layout when hintButton is clicked and closes it when the layout itself is
 * clicked. A click counts only when the raycasts at press and at release hit the same transform.
 */
using UnityEngine;

public class HintButtonAndLayout : MonoBehaviour {

	public Transform hintButton;
	public Transform hintLayout;

	private Transform tempTransform;

	public AddLetterPrefabs addLetterPrefabs;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			tempTransform = null;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit) && hit.transform != null) 
			{

				tempTransform = hit.transform;
			}
		}


		if(Input.GetMouseButtonUp(0))
		{
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				
				if(hit.transform == tempTransform && hit.transform == hintButton)
				{
					OpenHintLayout();
				}

				// Clicking anywhere on the layout's own collider closes it.
				if(hit.transform == tempTransform && hit.transform == hintLayout)
				{
					CloseHintLayout();
				}
			}
		}
	
	}
	private void OpenHintLayout()
	{
		hintLayout.gameObject.SetActive(true);
	}

	private void CloseHintLayout()
	{
		hintLayout.gameObject.SetActive(false);
	}
}
