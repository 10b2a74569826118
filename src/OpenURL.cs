using UnityEngine;

public class OpenURL : MonoBehaviour {
	public TextMesh urlText;
	public Transform urlHolder;
	private Transform tempTransform;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Wraps the link into lines no wider than 4.2 world units by adding one character at a time
	/// and starting a new line with the character that overflowed.
	/// </summary>
	void OnEnable()
	{
		// Breaks from an earlier showing are dropped, so the link is wrapped the same every time.
		string url = urlText.text.Replace("\n", "");
		string results = string.Empty;
		string tovisenalinij = string.Empty;
		for(int i=0;i<url.Length;i++)
		{
			// The text mesh is written with each candidate line because GetWidth measures the
			// mesh's current text.
			urlText.text=results+url[i];
			if(GetWidth(urlText)>4.2f)
			{
				tovisenalinij=tovisenalinij+results+"\n";
				results=url[i].ToString();
			}else
			{
				results=results+url[i];
			}
		}
		tovisenalinij=tovisenalinij+results;
		urlText.text=tovisenalinij;
	}
	public static float GetWidth(TextMesh mesh) {
		float width = 0f;
		char[] array = mesh.text.ToCharArray();
		for (int i = 0; i < array.Length; i++) {
			char c = array [i];
			CharacterInfo characterInfo;
			if (mesh.font.GetCharacterInfo (c, out characterInfo, mesh.fontSize, mesh.fontStyle)) {
				width += characterInfo.advance;
			}
		}
		// Sums the advance of every glyph the font knows and scales it by characterSize and 0.1 to
		// get world units; unknown glyphs count as zero width.
		return width * mesh.characterSize * 0.1f;
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			tempTransform = null;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit) && hit.transform != null) {
				tempTransform = hit.transform;
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				if (hit.transform == tempTransform) {
					if (hit.transform == urlHolder) {
						if(!Application.isEditor){
							using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
							{
								using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
								{
									// The wrap's line breaks are taken out again, so the Android
									// side gets the link itself.
									obj_Activity.Call("OpenURL",new object[]{urlText.text.Replace("\n", "")});
								}
							}
						}
					}
				}
			}
		}
	}
}
