/*
 * Recolors txt on clicks. A press that hits any collider turns it light blue (0, 0.8, 1). A
 * release on the same collider turns it full blue, but only if that collider is col.
 */
using UnityEngine;

public class ChangeColorOnClickScript : MonoBehaviour {

	public Transform col;
	public TextMesh txt;

	private Transform tempTransform;
	// Use this for initialization
	void Start () {
	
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
				
				// This local col hides the field col only inside this block; the release check
				// below still uses the field.
				Color col = new Color(0,0.8f,1);
				txt.color = col;
			}
		}
		
		
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.transform == tempTransform)
			{
				if(hit.transform == col)
				{
					Color col1 = new Color(0,0,1);
					txt.color = col1;
				}
			}
		}
		
		//**** END OF NEW INPUT ***
		
	}
}
