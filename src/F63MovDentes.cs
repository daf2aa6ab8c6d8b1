/*
 * Moves a tooth along local X every physics step, giving an endless conveyor of teeth.
 */
using UnityEngine;

public class F63MovDentes : MonoBehaviour {
	public GameObject Dente;
	public float velocidade= 18;
	public float posXmax= 45;
	public float nascer= 45;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {

		transform.Translate(velocidade* Time.deltaTime,0,0);
		// Past posXmax it spawns a Dente copy at X = nascer and passes on its speed and limit,
		// then destroys itself. The copy keeps the prefab's own nascer.
		if(transform.position.x > posXmax){
			Vector3 pos = gameObject.transform.position;
			pos.x = nascer;
			GameObject novoDente=(GameObject) Instantiate(Dente,pos, new Quaternion(0,0,0,0));
			novoDente.GetComponent<F63MovDentes>().velocidade= velocidade;
			novoDente.GetComponent<F63MovDentes>().posXmax= posXmax;
			Destroy(gameObject);
		}
	}
}
