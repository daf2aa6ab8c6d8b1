/*
 * Slides the object along its local X at velocidade units per second. Once parar is set, it waits
 * tempParar seconds, then enables the comercialMissel component on missel and removes itself,
 * which stops the movement.
 */
using UnityEngine;

public class ComercialSBgames : MonoBehaviour {
	public float velocidade= 30;
	public bool parar;
	public float tempParar;
	float cont;
	public GameObject missel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(new Vector3(velocidade* Time.deltaTime,0,0));
		if(parar){
			cont+= Time.deltaTime;
			if(cont > tempParar){
				missel.GetComponent<comercialMissel>().enabled= true;
				Destroy(this);
			}
		}
	}
}
