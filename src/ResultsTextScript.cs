/*
 * Word-wraps the text taken from AddLetterPrefabs.contentToLoadFromXml to the main camera's
 * visible width each time the object is enabled. It can also make the text clickable.
 * OrthographicBounds gives the camera's visible area, and GetWidth measures a word from the font's
 * glyph advances.
 */
using UnityEngine;

public class ResultsTextScript : MonoBehaviour {
	public Transform textTransform;
	public TextMesh textMesh;
	public float startPosition;	
	private float cameraBounds_x;
	public bool addBoxCollider;
	private float size, startSize;
	private string stringToReturn;
	
	// Use this for initialization
	void OnEnable () {
		
		textMesh.text = AddLetterPrefabs.contentToLoadFromXml;
		
		cameraBounds_x = OrthographicBounds(Camera.main).extents.x;
		// Half the visible width minus a 0.5 margin. With orthographicSize 5 on a 9:16 screen, the
		// extent is 2.8125, so a line may reach 2 × 2.3125 = 4.625 units.
		cameraBounds_x = cameraBounds_x-0.5f;
		
		textTransform.localPosition = new Vector3(0,startPosition,0);
	
		float bounds_width = 2*cameraBounds_x;		
		startSize = 0;
		stringToReturn = string.Empty;
		string fullString = textMesh.text;
		// Existing line breaks count as word gaps and are lost, because lines are rebuilt by width
		// alone; consecutive separators give empty words of width 0.
		string[] words = fullString.Split(new string[] { "\r\n","\n", " " }, System.StringSplitOptions.None);
		for (int i=0;i<words.Length;i++) {
			size = GetWidth(textMesh, words[i]);
			startSize+=size;
			if(startSize<bounds_width)
			{
				stringToReturn+=words[i]+" ";
			}
			else{
				// An overflowing word starts a new line and becomes the new running width, and
				// 0.084 per word stands for the space. With width 4 and words of 1.5, the running
				// width goes 1.584, then 3.168, and the third word wraps.
				startSize = size;
				stringToReturn+="\n"+words[i]+" ";
			}
			startSize+=0.084f;
		}
		textMesh.text = stringToReturn;
		
		
		if(addBoxCollider){
			if(textTransform.GetComponent<BoxCollider>() == null)
				textTransform.gameObject.AddComponent<BoxCollider>();
			textTransform.GetComponent<SliderClicker1>().enabled = true;
		}
	}
	
	public static float GetWidth(TextMesh mesh, string word) {
		float ret = 0;	
		foreach( var ch in word ) {
			CharacterInfo info;
			if( mesh.font.GetCharacterInfo( ch, out info, mesh.fontSize, mesh.fontStyle ) ) {
				ret += info.advance;				
			}		
			
		}
		// Characters the font lacks add nothing to the width.
		return ret * mesh.characterSize * 0.1f;
	}	
	
	public Bounds OrthographicBounds(Camera camera) {
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float cameraHeight = camera.orthographicSize * 2;
		Bounds bounds = new Bounds(
			camera.transform.position,
			new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
		return bounds;
	}
}
