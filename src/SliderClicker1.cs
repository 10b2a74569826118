/*
 * Scrolls objekat_koji_se_pomera along its local y between -granica_ and granica_ by dragging,
 * then coasts and snaps once the finger lifts. Update runs as a state machine on three flags: a
 * press on a child of parent_od_dugmica or on pozadina_za_kliktanje sets bool_prst_dole, moving
 * past granica_za_klik turns a potential click into a drag, and release either reports a click by
 * child index or starts a coast through bool_prst_gore. The coast eases toward
 * krajnja_pozicija_objekta_koji_se_pomera, snaps it to a grid of korak steps, and pulls back any
 * overshoot. OnEnable must run first so the ends and stored positions are set.
 */
using UnityEngine;

public class SliderClicker1 : MonoBehaviour {

	public Transform objekat_koji_se_pomera;
	public Transform parent_od_dugmica;
	public Transform pozadina_za_kliktanje;

	private bool pustena_animacija_dugmeta;
	private Transform transform_koji_se_animira;

	private bool prosao_kroz_petlju;
	private float korak;
	private float levo_kraj;
	private float desno_kraj;

	private float razlika_po_x;
	private float razlika_po_y;

	private float brzina_kretanja;

	private bool bool_prst_gore;
	/// <summary>
	/// Static and public, so every instance shares it and other classes can read it; true while a
	/// press that began on a tracked collider is held.
	/// </summary>
	public static bool bool_prst_dole = false;

	private bool potencijalni_klik;

	private Vector3 pocetna_pozicija_misa;
	private Vector3 trenutna_pozicija_misa;

	private Vector3 pocetna_pozicija_objekta_koji_se_pomera;
	private Vector3 trenutna_pozicija_objekta_koji_se_pomera;
	private Vector3 krajnja_pozicija_objekta_koji_se_pomera;

	private Vector3 temp_pozicija_misa;
	private Vector3 granica_pozicije;

	/// <summary>
	/// Setuj_Vrednosti makes the scroll ends -granica_ and granica_.
	/// </summary>
	public float granica_;

	/// <summary>
	/// Coast speed below which the snap-to-grid step may start.
	/// </summary>
	private float granicna_brzina = 2;

	private bool prethodno_isao_na_desno = true;

	/// <summary>
	/// Distance in world units the pointer may move on either axis before a press stops counting as
	/// a click.
	/// </summary>
	private float granica_za_klik = 0.3f;

	private void Prst_Dole_Na_Dugme(int indeks) {
	}

	private void Prst_Gore_Dugme() {
	}

	public void Dugme_Selektovano(int indeks ) {
	}

	public void Deselektuj_Sve_Dugmice() {
	}

	private void Klik_na_dole_na_dugme(Transform dugme) {
		transform_koji_se_animira = dugme;
	}

	private void Kliknuto_Dugme(int indeks_dugmeta) {
	}

	private void Kliknuto_OK() {
	}

	private void Kliknuto_Back() {
	}

	private void OnEnable() {
		Setuj_Vrednosti (30);
	}

	/// <summary>
	/// korak 0.8 is the snap spacing, and all three stored positions start at the object's current
	/// local position, so a coast has a valid target before any drag.
	/// </summary>
	private void Setuj_Vrednosti(int broj_elemenata) {
		korak = 0.8f;
		levo_kraj = -granica_;
		desno_kraj = granica_;

		trenutna_pozicija_objekta_koji_se_pomera = new Vector3 (objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
		pocetna_pozicija_objekta_koji_se_pomera = new Vector3 (objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
		krajnja_pozicija_objekta_koji_se_pomera = new Vector3 (objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
	}

	private void Update () {

		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit)) {
				// Runs one index past the last child; that final pass checks
				// pozadina_za_kliktanje, so a background press also starts a drag but never names
				// a button.
				for (int i = 0; i < parent_od_dugmica.childCount + 1; i++) {
					if (i < parent_od_dugmica.childCount) {
						if (hit.transform == parent_od_dugmica.GetChild (i)) {
							// A press arms a click only when no coast is running; pressing during
							// a coast just grabs the list, and potencijalni_klik keeps its earlier
							// value.
							if (!bool_prst_gore) {
								potencijalni_klik = true;
								Prst_Dole_Na_Dugme (i);
							}
							bool_prst_dole = true;
							bool_prst_gore = false;							
							// Pointer and object start positions are stored so later frames move
							// the object by the pointer's y offset from here.
							pocetna_pozicija_misa = Camera.main.ScreenToWorldPoint (Input.mousePosition);
							trenutna_pozicija_misa = pocetna_pozicija_misa;

							trenutna_pozicija_objekta_koji_se_pomera = new Vector3 (objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
							pocetna_pozicija_objekta_koji_se_pomera = new Vector3 (objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
							razlika_po_x = 0;
							razlika_po_y = 0;
						}
					} else {
						if (hit.transform == pozadina_za_kliktanje) {							
							if (!bool_prst_gore) {
								potencijalni_klik = true;
							}
							bool_prst_dole = true;
							bool_prst_gore = false;							
							pocetna_pozicija_misa = Camera.main.ScreenToWorldPoint (Input.mousePosition);
							trenutna_pozicija_misa = pocetna_pozicija_misa;							
							trenutna_pozicija_objekta_koji_se_pomera = new Vector3 (objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
							pocetna_pozicija_objekta_koji_se_pomera = new Vector3 (objekat_koji_se_pomera.localPosition.x, objekat_koji_se_pomera.localPosition.y, objekat_koji_se_pomera.localPosition.z);
							razlika_po_x = 0;
							razlika_po_y = 0;
						}
					}
				}			
			}			
		} else if (Input.GetMouseButtonUp (0)) {
			Prst_Gore_Dugme ();

			if (pustena_animacija_dugmeta) {
				transform_koji_se_animira.GetComponent <Animation> () ["Bounce3"].time = 0;
				transform_koji_se_animira.GetComponent <Animation> ().Play ("Bounce3");
				pustena_animacija_dugmeta = false;
			}

			// A release while the click is still armed reports the child under the pointer by
			// index; over the background or nothing no index is reported. bool_prst_gore is set
			// here too, so the coast branch then runs with the stored destination and speed.
			if (bool_prst_dole && potencijalni_klik) {				
				bool_prst_dole = false;
				bool_prst_gore = true;

				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;

				if (Physics.Raycast (ray, out hit)) {
					for (int i = 0; i < parent_od_dugmica.childCount; i++) {
						if (i < parent_od_dugmica.childCount) {
							if (hit.transform == parent_od_dugmica.GetChild (i)) {
								Kliknuto_Dugme (i);
							}
						}
					}
				}
			} else if (bool_prst_dole) {				
				prosao_kroz_petlju = false;
				// Release speed comes from how far the object still lags its drag target: target
				// 1.0, position 0.8 and deltaTime 0.02 give 0.05*0.2/0.02 = 0.5.
				brzina_kretanja = 0.05f * (trenutna_pozicija_objekta_koji_se_pomera.y - objekat_koji_se_pomera.localPosition.y) / Time.deltaTime;
				bool_prst_dole = false;
				bool_prst_gore = true;
				// Released beyond an end, the destination becomes that end and a speed of 0.1
				// pointing inward replaces the computed one; being under 0.15, it leaves the
				// return to the settle branch.
				if (objekat_koji_se_pomera.localPosition.y < levo_kraj) {
					krajnja_pozicija_objekta_koji_se_pomera.y = levo_kraj;
					brzina_kretanja = 0.1f;
				} else if (objekat_koji_se_pomera.localPosition.y > desno_kraj) {
					krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj;
					brzina_kretanja = -0.1f;
				} else {
					// Inside the range the destination is the current y plus the speed, so a speed
					// of 0.5 aims 0.5 further on.
					krajnja_pozicija_objekta_koji_se_pomera.y = objekat_koji_se_pomera.localPosition.y + brzina_kretanja;
				}										

				// The direction is kept for a tie when the speed later sits at exactly 0; a zero
				// speed leaves it unchanged.
				if (brzina_kretanja > 0) {
					prethodno_isao_na_desno = false;
				} else if (brzina_kretanja < 0) {
					prethodno_isao_na_desno = true;
				}
			}
		}		
		else if (bool_prst_dole) {
			trenutna_pozicija_misa = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			razlika_po_x = trenutna_pozicija_misa.x - pocetna_pozicija_misa.x;
			razlika_po_y = trenutna_pozicija_misa.y - pocetna_pozicija_misa.y;

			if (potencijalni_klik) {
				// Moving more than granica_za_klik on either axis turns the press into a drag for
				// the rest of the hold.
				if (razlika_po_x > granica_za_klik || razlika_po_x < -granica_za_klik || razlika_po_y > granica_za_klik || razlika_po_y < -granica_za_klik) {
					potencijalni_klik = false;
					Prst_Gore_Dugme ();
				}
			}

			if (!potencijalni_klik) {		
				// Only y follows the pointer; x and z stay as stored at press.
				trenutna_pozicija_objekta_koji_se_pomera.y = razlika_po_y + pocetna_pozicija_objekta_koji_se_pomera.y;

				// Overshoot is allowed up to 1.25 past an end; beyond that the target is held at 1
				// past. With granica_ 3, a target of -4.5 becomes -4, while -4.2 is kept.
				if (trenutna_pozicija_objekta_koji_se_pomera.y < levo_kraj - 1.25f) {
					trenutna_pozicija_objekta_koji_se_pomera.y = levo_kraj - 1f;
				}
				if (trenutna_pozicija_objekta_koji_se_pomera.y > desno_kraj + 1.25f) {
					trenutna_pozicija_objekta_koji_se_pomera.y = desno_kraj + 1f;
				}
				// Moves 20% of the remaining gap each frame, so the object trails the pointer;
				// that lag is what the release speed measures.
				objekat_koji_se_pomera.localPosition = Vector3.Lerp (objekat_koji_se_pomera.localPosition, trenutna_pozicija_objekta_koji_se_pomera, 0.2f);
			}
		} else if (bool_prst_gore) {						
			// Speed loses 10% of itself each frame; from 1.5 it takes 22 frames to fall below
			// 0.15.
			brzina_kretanja = Mathf.Lerp (brzina_kretanja, 0, 0.1f);
			objekat_koji_se_pomera.localPosition = Vector3.Lerp (objekat_koji_se_pomera.localPosition, krajnja_pozicija_objekta_koji_se_pomera, 0.17f);

			// Snapping runs once per coast and only when the destination lies strictly inside the
			// ends; a destination exactly on an end skips it and is settled below.
			if (Mathf.Abs (brzina_kretanja) < granicna_brzina && 
				!prosao_kroz_petlju && 
				krajnja_pozicija_objekta_koji_se_pomera.y > levo_kraj && krajnja_pozicija_objekta_koji_se_pomera.y < desno_kraj) {						
				if (Mathf.Abs (brzina_kretanja) > 0.2f) {
					int i = 0;
					if (brzina_kretanja > 0) {
						// Positive speed rounds the destination up to the next grid point counted
						// from levo_kraj: with levo_kraj -3 and destination -1.1, i stops at 3 and
						// the destination becomes -0.6.
						while (krajnja_pozicija_objekta_koji_se_pomera.y > levo_kraj + i * korak) {						
							i++;
						}
						krajnja_pozicija_objekta_koji_se_pomera.y = i * korak + levo_kraj;
						prosao_kroz_petlju = true;
					} else if (brzina_kretanja < 0) {
						// Negative speed rounds down on the grid counted from desno_kraj: with
						// desno_kraj 3 and destination 1.1, i stops at 3 and the destination
						// becomes 0.6.
						while (krajnja_pozicija_objekta_koji_se_pomera.y < desno_kraj - i * korak) {						
							i++;
						}
						krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj - i * korak;
						prosao_kroz_petlju = true;
					}
				} else {

					int i = 0;
					// A slow release gets a fixed speed of 1.5 in its direction, or in the
					// remembered one when the speed is exactly 0, so the snap has a direction and
					// the coast lasts long enough to reach the grid point.
					if (brzina_kretanja > 0 || (brzina_kretanja == 0 && !prethodno_isao_na_desno)) {

						brzina_kretanja = 1.5f;
						while (krajnja_pozicija_objekta_koji_se_pomera.y > levo_kraj + i * korak) {						
							i++;
						}
						krajnja_pozicija_objekta_koji_se_pomera.y = i * korak + levo_kraj;
						prosao_kroz_petlju = true;
					} else if (brzina_kretanja < 0 || (brzina_kretanja == 0 && prethodno_isao_na_desno)) {

						brzina_kretanja = -1.5f;
						while (krajnja_pozicija_objekta_koji_se_pomera.y < desno_kraj - i * korak) {						
							i++;
						}
						krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj - i * korak;
						prosao_kroz_petlju = true;
					}
				}
			} else if (Mathf.Abs (brzina_kretanja) < 0.15f) {
				if (objekat_koji_se_pomera.localPosition.y < levo_kraj - 0.001f) {
					krajnja_pozicija_objekta_koji_se_pomera.y = levo_kraj;
				}
				else if (objekat_koji_se_pomera.localPosition.y > desno_kraj + 0.001f) {
					krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj;
				} else {
					
					brzina_kretanja = 0;
					bool_prst_gore = false;

					if (objekat_koji_se_pomera.localPosition != krajnja_pozicija_objekta_koji_se_pomera) {
						objekat_koji_se_pomera.localPosition = krajnja_pozicija_objekta_koji_se_pomera;
					}
				}
			} 

			// More than 2 past an end, the object jumps to exactly 2 past, keeping the x and z
			// held in trenutna_pozicija_objekta_koji_se_pomera, and the destination resets to that
			// end.
			if (objekat_koji_se_pomera.localPosition.y > desno_kraj + 2) {
				trenutna_pozicija_objekta_koji_se_pomera.y = desno_kraj + 2f;
				objekat_koji_se_pomera.localPosition = trenutna_pozicija_objekta_koji_se_pomera;
				krajnja_pozicija_objekta_koji_se_pomera.y = desno_kraj;
			} else if (objekat_koji_se_pomera.localPosition.y < levo_kraj - 2) {
				trenutna_pozicija_objekta_koji_se_pomera.y = levo_kraj - 2f;
				objekat_koji_se_pomera.localPosition = trenutna_pozicija_objekta_koji_se_pomera;
				krajnja_pozicija_objekta_koji_se_pomera.y = levo_kraj;
			}			 
		}		
	}
}
