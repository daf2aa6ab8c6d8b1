/*
 * Spins the object every physics step by per-axis rates in degrees per second; the defaults turn
 * it -75 degrees per second around Z.
 */
using UnityEngine;

public class F55RotacionarEngrenagens : MonoBehaviour {
	public float forcaRotacionarX;
	public float forcaRotacionarY;
	public float forcaRotacionarZ= -75;

	
	void FixedUpdate () {
		gameObject.transform.Rotate(forcaRotacionarX* Time.deltaTime,forcaRotacionarY* Time.deltaTime, forcaRotacionarZ * Time.deltaTime);
	}
}
