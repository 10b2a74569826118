/*
 * Tints listed two-part buttons while they are pressed. OnEnable paints every entry with its
 * default light or dark color. A press on an entry's collider switches both halves to the pressed
 * color and stores that entry's index and position. While the button is held, hitting an object at
 * another position reverts the stored entry. Release always restores the stored entry's default
 * color. ToColor separately converts a packed RGB integer to an opaque Color32.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonClickColor : MonoBehaviour {

	public Color lightColorDefault;
	public Color lightColorPressed;
	public Color darkColorDefault;
	public Color darkColorPressed;
	
	private Transform tempTransform;
	private Vector3 tempV3down, tempV3up;
	private Color color;
	private int id;
	
	/// <summary>
	/// One entry per button: the collider to hit, the two sprite halves that are colored together,
	/// and the palette they use (light when lightOrDarkColor is true, dark when false). The
	/// description field is not read in this class.
	/// </summary>
	[System.Serializable]
	public class Buttons{
		
		public string description = string.Empty;
		
		public Transform buttonTransform;
		public SpriteRenderer leftPart, rightPart;
		public bool lightOrDarkColor;
		
	}
	
	public List<Buttons> buttons = new List<Buttons>();

	// Use this for initialization
	void Start () 
	{
	
	}
	/// <summary>
	/// Resets every entry so that none stays in its pressed color after the object was disabled
	/// mid-press.
	/// </summary>
	void OnEnable()
	{

		for(int i = 0; i < buttons.Count; i++)
		{
			if(buttons[i].lightOrDarkColor)
			{
				buttons[i].leftPart.color = lightColorDefault;
				buttons[i].rightPart.color = lightColorDefault;
			}
			else
			{
				buttons[i].leftPart.color = darkColorDefault;
				buttons[i].rightPart.color = darkColorDefault;
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{
		//**** NEW INPUT ***
		
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.transform != null)
			{
				tempTransform = hit.transform;
				for(int i = 0; i < buttons.Count; i++)
				{
					
					if(hit.transform == buttons[i].buttonTransform)
					{
						if(buttons[i].lightOrDarkColor)
						{
							buttons[i].leftPart.color = lightColorPressed;
							buttons[i].rightPart.color = lightColorPressed;
						}
						else
						{
							buttons[i].leftPart.color = darkColorPressed;
							buttons[i].rightPart.color = darkColorPressed;
						}
						// The later hold and release steps touch only buttons[id], so this index
						// keeps its last value when a press hits no listed button.
						id = i;
						// Stores the pressed button's world position. Position, not identity, is
						// later compared to tell whether the pointer has moved off it.
						tempV3down = new Vector3(hit.transform.position.x, hit.transform.position.y, hit.transform.position.z);
					}
				}
			}
		}
		
		if(Input.GetMouseButton(0))
		{
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.transform != null)
			{
				tempTransform = hit.transform;
				// While the button is held, a hit whose position differs from the pressed button's
				// reverts the pressed colors, so dragging off cancels the tint.
				if(hit.transform.position != tempV3down )
				{

					if(buttons[id].lightOrDarkColor)
					{
						buttons[id].leftPart.color = lightColorDefault;
						buttons[id].rightPart.color = lightColorDefault;
					}
					else
					{
						buttons[id].leftPart.color = darkColorDefault;
						buttons[id].rightPart.color = darkColorDefault;
					}
				}
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if(Physics.Raycast(ray, out hit) && hit.transform == tempTransform)
			{
				tempV3up = new Vector3(hit.transform.position.x, hit.transform.position.y, hit.transform.position.z);
				
				for(int i = 0; i < buttons.Count; i++)
				{
					// Restores the colors only if the release hits the listed button at the same
					// position recorded on the press.
					if(hit.transform == buttons[i].buttonTransform && tempV3down == tempV3up)
					{
						if(buttons[i].lightOrDarkColor)
						{
							buttons[i].leftPart.color = lightColorDefault;
							buttons[i].rightPart.color = lightColorDefault;
						}
						else
						{
							buttons[i].leftPart.color = darkColorDefault;
							buttons[i].rightPart.color = darkColorDefault;
						}
					}
				}
			}
			
			
			// Restores the last pressed entry's default color on every release, including releases
			// that miss every collider.
			if(buttons[id].lightOrDarkColor)
			{
				buttons[id].leftPart.color = lightColorDefault;
				buttons[id].rightPart.color = lightColorDefault;
			}
			else
			{
				buttons[id].leftPart.color = darkColorDefault;
				buttons[id].rightPart.color = darkColorDefault;
			}
		}
		
		//**** END OF NEW INPUT ***
		
		
	}
	
	/// <summary>
	/// Unpacks a 0xRRGGBB integer into an opaque color. For example, 0x3366FF gives R 51, G 102, B
	/// 255, and any bits above the low 24 are dropped.
	/// </summary>
	public Color32 ToColor(int HexVal)
	{
		byte R = (byte)((HexVal >> 16) & 0xFF);
		byte G = (byte)((HexVal >> 8) & 0xFF);
		byte B = (byte)((HexVal) & 0xFF);
		return new Color32(R,G,B, 255);
	}

}
