using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Places the renderer in a named sorting layer.
/// </summary>
public class TextLayer : MonoBehaviour {

	public string NazivLayera = "Default";      // Layer to render in
	public int sortingOrder; // Order within layer

	void Start () {
		GetComponent<Renderer>().sortingLayerName = NazivLayera;
		// At start, the order is one above the configured value. RefreshText puts it back to the
		// configured value.
		GetComponent<Renderer>().sortingOrder = sortingOrder+1;
	}
	
	public void RefreshText () {
		GetComponent<Renderer>().sortingLayerName = NazivLayera;
		GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
}
