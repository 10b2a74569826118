/*
 * Switches from the high-score layout to the won/lost layout when nextButtton is clicked. A click
 * counts only if the raycasts at press and at release hit the same transform, so pressing one
 * object and releasing over another does nothing.
 */
using UnityEngine;

public class HighScore : MonoBehaviour {

	public Transform nextButtton;
	public Transform highScoreLayout;
	public Transform wonLostLayout;
	private Transform tempTransform;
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

				if(hit.transform == tempTransform && hit.transform == nextButtton)
				{

					highScoreLayout.gameObject.SetActive(false);
					wonLostLayout.gameObject.SetActive(true);
				}
			}
		}

	}
}
