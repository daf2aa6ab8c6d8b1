/*
 * Spins the roda model about its local Y axis at the WheelCollider's rpm (6 degrees a second for
 * each rpm), so 120 rpm in a 0.02 s frame turns it 14.4 degrees.
 */
using UnityEngine;

public class animaRoda : MonoBehaviour {
	public GameObject roda;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void LateUpdate () {
		float velAngular = gameObject.GetComponent<WheelCollider>().rpm; 
		roda.transform.Rotate(0,velAngular*6*Time.deltaTime,0);
	}
}
