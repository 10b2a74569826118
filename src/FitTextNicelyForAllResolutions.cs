/*
 * Rewraps a TextMesh's text whenever the object is enabled. Words are measured with the font's
 * glyph advances and joined into lines no wider than max_size, and the text is placed at x = -2.5
 * and y = startPosition. A BoxCollider can optionally be added if the object has none.
 * OrthographicBounds gives the visible area of an orthographic camera.
 */
using UnityEngine;

public class FitTextNicelyForAllResolutions : MonoBehaviour
{
	public Transform textTransform;
	public TextMesh textMesh;
	public float startPosition;
	private float cameraBounds_x;
	public float max_size;
	public bool addBoxCollider;
	private float size;
	private float startSize;

	private string stringToReturn;
	void OnEnable()
	{
		cameraBounds_x = OrthographicBounds(Camera.main).extents.x;
		cameraBounds_x = cameraBounds_x - 0.5f; 
		textTransform.localPosition = new Vector3(-2.5f,startPosition,0f);
		startSize=0f;
		stringToReturn=string.Empty;
		string text = textMesh.text;
		// Newlines and spaces are both separators, so existing line breaks are dropped and
		// rewrapped; the empty pieces that an earlier wrap's trailing spaces leave are skipped.
		string[] words = text.Split(new string[] { "\r\n", "\n", " " }, System.StringSplitOptions.RemoveEmptyEntries);
		
		// The running width counts each word plus a fixed 0.084. For example, with max_size 3 and
		// word widths 1.2, 1.5 and 0.5, the totals go 1.2 (keep), then 1.284 + 1.5 = 2.784 (keep),
		// then 2.868 + 0.5 = 3.368 (new line, restart at 0.5).
		for (int i = 0; i < words.Length; i++)
		{
			size = FitTextNicelyForAllResolutions.GetWidth(textMesh, words[i]);
			startSize += size;			
			if(startSize<max_size) {
				// Every word keeps a trailing space, including the last one.
				stringToReturn+=words[i]+" ";
			}
			else {
				startSize=size;
				stringToReturn+="\n"+ words[i]+" ";
			}
			
			startSize +=0.084f;
			
		}
		textMesh.text=stringToReturn;
		// The collider is added only when none exists, so enabling the object again does not stack
		// colliders.
		if(addBoxCollider && textTransform.GetComponent<BoxCollider>() == null) {
			textTransform.gameObject.AddComponent<BoxCollider>();
		}
	}
	
	/// <summary>
	/// Adds up the advance of each character the font can supply at the mesh's size and style.
	/// Characters it cannot supply add 0. The sum is then scaled by characterSize × 0.1 into local
	/// units.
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
	/// The width is the height times the screen aspect. For example, orthographicSize 5 on a 16:9
	/// screen gives a height of 10 and a width of about 17.78, so extents.x is about 8.89.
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
