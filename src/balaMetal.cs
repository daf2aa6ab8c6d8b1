/*
 * Gives a fired metal bullet a single magnet kick on the first click or touch after contPoeira
 * enables it, which happens once the bullet leaves its first dust puff.
 */
using UnityEngine;

public class balaMetal : MonoBehaviour {
	bool ima_ativado;
	GameObject ima,arma;
	// Use this for initialization
	void Start () {
		enabled = false;
		arma = GameObject.Find("arma");
		GameObject.Find("Main Camera").GetComponent<movCam>().seguirIma = true;
	}
	void LateUpdate() {
		if (Input.GetKeyDown(KeyCode.Mouse0) || Input.touchCount>0){
			Vector3 vis = transform.position - GameObject.Find("arma").transform.position;
			gameObject.AddComponent<ConstantForce>();
			// An x offset of 2 from arma gives an x force of -7, pushing back toward the gun, plus
			// a fixed 27.5 upward.
			rigidbody.AddForce(new Vector3(-vis.x*3.5f,27.5f,0.0f));
			ima_ativado = true;
			enabled = false;
			transform.LookAt(transform.position);
			GameObject me = (GameObject) Instantiate(Resources.Load("prefabs/OndaIma 1"));
			me.GetComponent<lookTeste>().inicia(transform.position);
			GameObject.Find("Main Camera").GetComponent<movCam>().seguirIma = false;
		}
	}
}
