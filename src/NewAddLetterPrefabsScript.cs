/*
 * Holds a letter prefab and two layout helpers: the world rectangle an orthographic camera sees,
 * and the width a word of letters needs.
 */
using UnityEngine;

public class NewAddLetterPrefabsScript : MonoBehaviour {

	public GameObject wordLetterPrefab;

	// Use this for initialization
	void Start () {

		setLetters();
	
	}

	void OnEnable()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public Bounds OrthographicBounds(Camera camera)
	{
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float cameraHeight = camera.orthographicSize * 2;
		
		Bounds bounds = new Bounds(camera.transform.position, new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
		
		return bounds;
	}

	/// <summary>
	/// Letters 0.38 wide with 0.3 gaps: "CAT" needs 3 × 0.38 + 2 × 0.3 = 1.74.
	/// </summary>
	private float LenghtOfWord(string word)
	{
		float oneLetter = 0.38f;
		float oneSpaceBetweenLetters = 0.3f;
		return word.Length*oneLetter +(word.Length-1)*oneSpaceBetweenLetters;
	}

	private void setLetters()
	{
	}
}
