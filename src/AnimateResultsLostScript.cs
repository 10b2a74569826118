/*
 * Animates a result panel each time it is enabled and handles its continue button. OnEnable resets
 * the timer, the panel scale and the ray sprite's alpha. Update then grows holder from zero over
 * half a second and keeps pulsing the rays' alpha. A press and release on continueButton swaps the
 * finished dialog and games screen for the won/lost screen.
 */
using UnityEngine;

public class AnimateResultsLostScript : MonoBehaviour {

	public Transform nextText;
	public Transform holder;
	private float timer = 0.5f;
	private float tmp_time;
	private float start;
	public SpriteRenderer rays;
	private bool kreni;
	private float colorA = 1;
	private int color;
	public Transform continueButton;

	private Transform tempTransform;
	
	public SetRandomCharacterMainScreen sRCMS;
	public Transform finishedDIalog, gamesScreen, wonLostScreen;
	public PlaySounds pS;

	
	// Use this for initialization
	void Start () {
	

	
	}

	/// <summary>
	/// Runs on every activation, so the grow animation and fade restart each time the panel is
	/// shown.
	/// </summary>
	void OnEnable()
	{
		nextText.localScale = new Vector3(1,1,1);
		timer = 0.5f;
		start = 0;
		tmp_time = timer;
		holder.localScale = new Vector3(0,0,1);
		kreni = true;
		colorA = 1;
		rays.color  = new Color(1,1,1,1);




	}
	// Update is called once per frame
	void Update () {


		//**** NEW INPUT ***
		if(Input.GetMouseButtonDown(0))
		{
			tempTransform = null;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.transform != null)
			{
				tempTransform = hit.transform;
			}
		}
		
		
		// Acts only when the release hits the same collider the press did, so dragging off the
		// button cancels it.
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.transform == tempTransform)
			{
				if(hit.transform == continueButton)
				{
					
					if(PlayerPrefs.GetString("sound", "True") == "True")
					{
						pS.PustiZvuk(10);
					}
					
					
					finishedDIalog.gameObject.SetActive(false);
					gamesScreen.gameObject.SetActive(false);
					wonLostScreen.gameObject.SetActive(true);	
					
					SystemExitAndroid.showedScreenOrDialog[3] = true; 
				}
			}
		}
		
		//**** END OF NEW INPUT ***
		if(kreni)
		{
			if(timer > 0)
			{
				// Adds this frame's share of the 0.5 s run to both axes; at 60 fps each frame adds
				// about 0.033, reaching roughly 1 when timer runs out.
				holder.localScale = new Vector3(start + Time.deltaTime/tmp_time, start + Time.deltaTime/tmp_time, 1);
				start = start + Time.deltaTime/tmp_time;
				timer -= Time.deltaTime;
			}
			else
			{
				// Once the timer passes zero the panel is set to 0.9 on all three axes and the
				// animation stops.
				holder.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				kreni = false;
			}
		}
		
		// After OnEnable the alpha is 1, so the first frame sets color to -1 and fading starts at
		// one unit per second. The direction flips at the 0.2 and 1 bounds, and colorA can pass a
		// bound by one frame's step.
		if(rays.color.a >= 1)
			color = -1;
		if(rays.color.a <= 0.2f)
			color = 1;
		
		
		colorA += color*Time.deltaTime;
		
		rays.color  = new Color(1,1,1, colorA);
		
	}
}
