/*
 * Shows the result panel with a grow-in animation and eight pulsing ray sprites, and handles its
 * continue button. OnEnable resets the scale timer and ray alphas. When the "music" preference is
 * "True", it also stops one of four sounds chosen by SetRandomCharacterMainScreen.karakteri.
 * Update grows holder over half a second and drives every ray from one shared alpha. A press and
 * release on continueButton hides the finished dialog and games screen, shows the won/lost screen
 * and sets showedScreenOrDialog[3].
 */
using UnityEngine;

public class AnimateResultsScript : MonoBehaviour {

	public Transform nextText;
	public Transform holder;
	private float timer = 0.5f;
	private float tmp_time;
	private float start;
	public SpriteRenderer rays1, rays2, rays3, rays4, rays5, rays6, rays7, rays8;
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

	void OnEnable()
	{
		nextText.localScale = new Vector3(1,1,1);
		timer = 0.5f;
		start = 0;
		tmp_time = timer;
		holder.localScale = new Vector3(0,0,1);
		kreni = true;
		colorA = 1;
		rays1.color  = new Color(1,1,1,1);
		rays2.color  = new Color(1,1,1,1);
		rays3.color  = new Color(1,1,1,1);
		rays4.color  = new Color(1,1,1,1);
		rays5.color  = new Color(1,1,1,1);
		rays6.color  = new Color(1,1,1,1);
		rays7.color  = new Color(1,1,1,1);
		rays8.color  = new Color(1,1,1,1);

		// Each pair of karakteri values maps to one sound index: 1 or 2 stops 0, 0 or 5 stops 23,
		// 4 or 7 stops 25, 3 or 6 stops 24. Any value outside 0 to 7 stops nothing.
		if(PlayerPrefs.GetString("music", "True") ==  "True")
		{
			if(SetRandomCharacterMainScreen.karakteri == 1 || SetRandomCharacterMainScreen.karakteri == 2)
			{
				pS.ZustaviZvuk(0);
			}
			if(SetRandomCharacterMainScreen.karakteri == 0 || SetRandomCharacterMainScreen.karakteri == 5)
			{
				pS.ZustaviZvuk(23);
			}
			if(SetRandomCharacterMainScreen.karakteri == 4 || SetRandomCharacterMainScreen.karakteri == 7)
			{
				pS.ZustaviZvuk(25);
			}
			if(SetRandomCharacterMainScreen.karakteri == 3 || SetRandomCharacterMainScreen.karakteri == 6)
			{
				pS.ZustaviZvuk(24);
			}
		}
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
		
		
		// The release counts only when its raycast hits the same transform recorded on the press.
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
				// Each frame adds deltaTime/0.5 to both axes, so at 30 fps the scale grows by
				// about 0.067 per frame.
				holder.localScale = new Vector3(start + Time.deltaTime/tmp_time, start + Time.deltaTime/tmp_time, 1);
				start = start + Time.deltaTime/tmp_time;
				timer -= Time.deltaTime;
			}
			else
			{
				// Once the timer passes zero, the scale is set to 0.9 and kreni stops further
				// scaling until the next OnEnable.
				holder.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				kreni = false;
			}
		}
		
		// Only rays1's alpha decides the direction, and all eight sprites receive the same colorA
		// below, so they stay in step. Alpha falls from 1 to 0.2 and rises again, one unit per
		// second.
		if(rays1.color.a >= 1)
			color = -1;
		if(rays1.color.a <= 0.2f)
			color = 1;
		
		
		colorA += color*Time.deltaTime;
		
		rays1.color  = new Color(1,1,1, colorA);
		rays2.color  = new Color(1,1,1, colorA);
		rays3.color  = new Color(1,1,1, colorA);
		rays4.color  = new Color(1,1,1, colorA);
		rays5.color  = new Color(1,1,1, colorA);
		rays6.color  = new Color(1,1,1, colorA);
		rays7.color  = new Color(1,1,1, colorA);
		rays8.color  = new Color(1,1,1, colorA);
		
	}
}
