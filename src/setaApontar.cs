/*
 * Each LateUpdate turns this arrow around Z only, easing it toward a rotation built from the
 * offset to proximoPt.
 */
using UnityEngine;

public class setaApontar : MonoBehaviour {

	public 	GameObject 	proximoPt;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void LateUpdate () {
			Quaternion mira = Quaternion.LookRotation((transform.position-proximoPt.transform.position),Vector3.forward);
			mira.x = 0;
			mira.y = 0;
			transform.rotation = Quaternion.Slerp(transform.rotation,mira,Time.deltaTime*6.5f);
	}
}
