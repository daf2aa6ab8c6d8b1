/*
 * Keeps a three-missile cluster riding with the lead missile: each late frame it optionally spins,
 * snaps to the lead's position, and places every sub-missile whose rotationTriplo seguir flag is
 * false at its anchor p1, p2 or p3 with the lead's rotation. Once the lead is gone, it sets seguir
 * on the remaining sub-missiles and destroys itself.
 */
using UnityEngine;

public class MisselTriploGirar : MonoBehaviour {
	public GameObject missel1, missel2, missel3, p1, p2, p3, missel, misselPLano;
	public bool girar;
	// Use this for initialization
	void Start () {
	}
	void Update () {
	}
	void LateUpdate () {
		// Spins at 230 degrees per second about local X, so a 0.02 s frame turns it 4.6 degrees.
		if (girar)
		transform.Rotate(230*Time.deltaTime,0,0);

		if (missel){
			transform.position = missel.transform.position;
			if (missel1 && missel1.GetComponent<rotationTriplo>() && !missel1.GetComponent<rotationTriplo>().seguir) {
				missel1.transform.position = p1.transform.position;
				missel1.transform.rotation = missel.transform.rotation;
			}
			if (missel2 && missel2.GetComponent<rotationTriplo>() && !missel2.GetComponent<rotationTriplo>().seguir) {
				missel2.transform.position = p2.transform.position;
				missel2.transform.rotation = missel.transform.rotation;
			}
			if (missel3 && missel3.GetComponent<rotationTriplo>() && !missel3.GetComponent<rotationTriplo>().seguir) {
				missel3.transform.position = p3.transform.position;
				missel3.transform.rotation = missel.transform.rotation;
			}
		
		}else{
			if (missel1)
				missel1.GetComponent<rotationTriplo>().seguir = true;
			if (missel2)
				missel2.GetComponent<rotationTriplo>().seguir = true;
			if (missel3)
				missel3.GetComponent<rotationTriplo>().seguir = true;
			Destroy(gameObject);
		}
	}
}
