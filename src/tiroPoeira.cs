/*
 * Caches the camera's estl in Start and switches itself off on its first collision or trigger
 * entry.
 */
using UnityEngine;

public class tiroPoeira : MonoBehaviour {
	
	public	estl		scritpEst;
	// Use this for initialization
	void Start () {
		scritpEst= GameObject.Find("Main Camera").GetComponent<estl>();	
	}
	
	void OnCollisionEnter(Collision col)
	{
		transform.GetComponent<tiroPoeira>().enabled=false;
	}
	
	void OnTriggerEnter(Collider col)
	{
		transform.GetComponent<tiroPoeira>().enabled=false;
	}

}
