/*
 * Wraps a TextMesh's text to the camera's visible width and places it at x = 0, y = startPosition.
 * It uses the same word-measuring loop as FitTextNicelyForAllResolutions, but the limit comes from
 * the screen instead of a set size. When addBoxCollider is set, the first run adds a BoxCollider,
 * enables the SliderClicker1 and from then on stops all further rewrapping.
 */
using UnityEngine;

public class FitTextNicelyForAllResolutionsText : MonoBehaviour
{
	public Transform textTransform;
	public TextMesh textMesh;
	public float startPosition;
	private float cameraBounds_x;
	public bool addBoxCollider;
	private float size;
	private float startSize;

	private string stringToReturn;
	
	private bool boxColliderSet;
	void OnEnable()
	{
		// Once boxColliderSet is true, every later enable returns without touching the text. If
		// addBoxCollider is false, the flag never becomes true, so the text is rewrapped on every
		// enable.
		if(!boxColliderSet) {
		cameraBounds_x = OrthographicBounds(Camera.main).extents.x;
		cameraBounds_x = cameraBounds_x - 0.5f; 
		textTransform.localPosition = new Vector3(0f,startPosition,0f);
		// The limit is the full view width minus one unit. For example, extents.x 8.89 becomes
		// 8.39, giving a maxSize of 16.78.
		float maxSize = 2 * cameraBounds_x;
		startSize=0f;
		stringToReturn=string.Empty;
		string text = textMesh.text;
		string[] words = text.Split(new string[] { "\r\n", "\n", " " }, System.StringSplitOptions.RemoveEmptyEntries);
		
		for (int i = 0; i < words.Length; i++)
		{
			size = FitTextNicelyForAllResolutionsText.GetWidth(textMesh, words[i]);
			startSize += size;			
			if(startSize<maxSize) {
				stringToReturn+=words[i]+" ";
			}
			else {
				startSize=size;
				stringToReturn+="\n"+ words[i]+" ";
			}
			
			// Each word adds its width plus a fixed 0.084. A word that would reach maxSize starts
			// a new line, and the running total restarts at that word's width.
			startSize +=0.084f;
			
		}
		textMesh.text=stringToReturn;
		if(addBoxCollider && !boxColliderSet) {
			textTransform.gameObject.AddComponent<BoxCollider>();
				
			// A SliderClicker1 must already be on the object, or this throws.
			textTransform.GetComponent<SliderClicker1>().enabled=true;
				boxColliderSet=true;
		}
		}
	}
	
	/// <summary>
	/// Same measurement as FitTextNicelyForAllResolutions.GetWidth: glyph advances the font can
	/// supply, scaled by characterSize × 0.1.
	/// </summary>
	public static float GetWidth(TextMesh mesh, string word)
	{
		float num = 0f;
		string text = word;
		for (int i = 0; i < text.Length; i++)
		{
			char cha = text[i];
			CharacterInfo info;
			if (mesh.font.GetCharacterInfo(cha, out info, mesh.fontSize, mesh.fontStyle))
			{
				num += info.advance;
			}
		}
		return num * mesh.characterSize * 0.1f;
	}
	
	/// <summary>
	/// Width equals height × aspect. Only extents.x is used above.
	/// </summary>
	public Bounds OrthographicBounds(Camera camera)
	{
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float cameraHeight = camera.orthographicSize * 2;
		Bounds bounds = new Bounds(
			camera.transform.position,
			new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
		return bounds;
	}
	
} 
