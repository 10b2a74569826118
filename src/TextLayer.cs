/*
 * Copies the inspector's sorting layer name and order onto this object's Renderer at start, and
 * again each time RefreshText is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLayer : MonoBehaviour {

	public string NazivLayera = "Default";      // Layer to render in
	public int sortingOrder; // Order within layer

	void Start () {
		GetComponent<Renderer>().sortingLayerName = NazivLayera;
		GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
	
	public void RefreshText () {
		GetComponent<Renderer>().sortingLayerName = NazivLayera;
		GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
}
