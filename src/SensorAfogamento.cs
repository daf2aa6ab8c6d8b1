/*
 * Passes every collider entering this trigger to verificaMorteAfogamento on the parent, so the
 * parent needs an F11SensorAfogamento component.
 */
using UnityEngine;

public class SensorAfogamento : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider col){
		gameObject.transform.parent.GetComponent<F11SensorAfogamento>().verificaMorteAfogamento(col.gameObject);
	}
}
