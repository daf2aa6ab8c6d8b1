/*
 * Kills the bird once both the bird and the wood piece have been reported through
 * verificaMorteAfogamento, across separate calls and in either order.
 */
using UnityEngine;

public class F11SensorAfogamento : MonoBehaviour {
	public GameObject passaro;
	public bool passaroOK;
	public GameObject madeira;
	public bool madeiraOk;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// An object matching neither field sets no flag but still runs the final check.
	/// </summary>
	public void verificaMorteAfogamento(GameObject obj){
		if(obj== passaro){
			passaroOK= true;
		}
		else if(obj == madeira){
			madeiraOk= true;
		}
		if(madeiraOk && passaroOK)
			passaro.GetComponent<passarosZumbis>().mortePassaro();
	}
}
