/*
 * Gives a button a pressed look: a press landing on colliderBut shrinks button to 0.9. Any release
 * sets it back to full size. OnEnable also resets the scale so that the button never reappears
 * shrunk.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {

	public Transform colliderBut;
	public Transform button;

	private Transform tempTransform;
	// Use this for initialization
	void Start () {
		
	}
	void OnEnable()
	{
		button.localScale = new Vector3(1,1,1);
	}
	// Update is called once per frame
	void Update () {
		
		
		//**** NEW INPUT ***
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.transform != null)
			{
				tempTransform = hit.transform;
				
				if(hit.transform == colliderBut)
				{
					button.localScale = new Vector3(0.9f, 0.9f, 0.9f);	
				}
			}
		}
		
		
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.transform == tempTransform)
			{
				button.localScale = new Vector3(1f, 1f, 1f);
			}

					// Runs on every release, whether or not the raycast above hit the pressed
					// collider, so the button always returns to full size.
					button.localScale = new Vector3(1f, 1f, 1f);
		}
		
		//**** END OF NEW INPUT ***
		
	}
}
