/*
 * Drifts the object along local -Z at 5 units per second, and also upward at that rate while it
 * has any child.
 */
using UnityEngine;

public class PtsCrescer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate( 0, 0, -5 * Time.deltaTime);
		if (transform.GetChildCount() >  0)
			transform.Translate(0, 5 * Time.deltaTime, 0);

	}
}
