/*
 * Destroys the parent object of whatever collides with this one, not the colliding object itself.
 */
using UnityEngine;

public class aguaDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision col){
		Destroy(col.transform.parent.gameObject);

	}
}
