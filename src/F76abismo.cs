/*
 * When destruir is set, it deletes clones named Pedra(Clone) that enter the trigger. Otherwise
 * every entering collider spawns a new pedra at the prefab's own position.
 */
using UnityEngine;

public class F76abismo : MonoBehaviour {
	public GameObject pedra;
	public bool destruir;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col){
		if(destruir){
			if(col.gameObject.name == "Pedra(Clone)"){
				Destroy(col.gameObject);
			}
		}
		else{
			Instantiate(pedra);
		}
	}
}
