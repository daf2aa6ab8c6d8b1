/*
 * Component whose Start and Update are both empty, adding no behaviour.
 */
using UnityEngine;

public class F21Guindaste : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
