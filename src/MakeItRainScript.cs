/*
 * Spawns rain drops under rainHolder at random points along a horizontal line after an initial
 * delay, and destroys whatever enters this object's 2D trigger. Enabling clears earlier drops and
 * restarts both timers.
 */
using UnityEngine;

public class MakeItRainScript : MonoBehaviour {

	public GameObject rainDropPrefab;
	public Transform rainHolder;

	private Vector3 locations;
	public float rainInterval;
	private float rainIntervalTemp;
	public float rainDelay;
	private float rainDelayTemp;

	private float x;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable ()
	{
		if(rainHolder.transform.childCount > 0)
		{
			foreach(Transform child in rainHolder.transform)
			{
				Destroy(child.gameObject);
			}
		}
		locations = new Vector3(0f,0f,0f);
		rainIntervalTemp = rainInterval;
		rainDelayTemp = rainDelay;
	}
	// Update is called once per frame
	void Update () {
		// The delay counts down once; after it, a drop is made each time the interval countdown
		// reaches zero, and the reset countdown starts falling on the next frame.
		if(rainDelayTemp > 0f)
		{
			rainDelayTemp -= Time.deltaTime;
		}else if(rainIntervalTemp > 0f){
			rainIntervalTemp -=	Time.deltaTime;
		}else{
			rainIntervalTemp = rainInterval;
			x = Random.Range(-2.5f,2.5f);
			locations = new Vector3(x ,1.6f ,0f);
			GameObject raindDropClone = Instantiate(rainDropPrefab,locations,Quaternion.identity) as GameObject;
			// Drops on the left half are mirrored by negating their x scale.
			if(x < 0f)
			{
				raindDropClone.transform.localScale = new Vector3(-raindDropClone.transform.localScale.x,raindDropClone.transform.localScale.y,raindDropClone.transform.localScale.z);
			}
			raindDropClone.transform.parent = rainHolder.transform;
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		Destroy(other.gameObject);
	}
}
