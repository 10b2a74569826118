/*
 * Spreads four icons evenly across the width the main camera sees, at height local_Y, each time
 * the object is enabled.
 */
using UnityEngine;

public class MakeIconsNiceForAll : MonoBehaviour {

	public Transform[] iconsRow;
	public float local_Y;

	void OnEnable ()
	{
		float orig_x = OrthographicBounds(Camera.main).extents.x;
		iconsRow[0].transform.localPosition = new Vector3(-3f*orig_x/4.455f,local_Y,0f);
		iconsRow[1].transform.localPosition = new Vector3( -1f*orig_x/4.455f,local_Y,0f);
		iconsRow[2].transform.localPosition = new Vector3( 1f*orig_x/4.455f,local_Y,0f);
		iconsRow[3].transform.localPosition = new Vector3( 3f*orig_x/4.455f,local_Y,0f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Height is twice orthographicSize and width is height times aspect: size 5 at 768 by 1024
	/// gives 7.5 by 10, extents.x 3.75, and icons at about ±0.84 and ±2.53.
	/// </summary>
	public Bounds OrthographicBounds(Camera camera)
	{
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float cameraHeight = camera.orthographicSize * 2;

		Bounds bounds = new Bounds(camera.transform.position, new Vector3(cameraHeight * screenAspect, cameraHeight, 0));

		return bounds;
	}
}
