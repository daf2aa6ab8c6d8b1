/*
 * Leaves a dust trail behind a moving shot and tags the camera with its shot number, copied in
 * Start from estl.contTiro into id and movCam.idAlvo. While a Rigidbody is present, the first puff
 * appears at once and switches on balaMetal if present; later puffs appear each time the object is
 * over 1.5 units from the last one. The first collision turns this script and balaMetal off, sets
 * movCam.janelaAberta, removes tiroSimples and stops the child's audio.
 */
using UnityEngine;

public class contPoeira : MonoBehaviour {
	void Start () {
		scritpEst = GameObject.Find("Main Camera").GetComponent<estl>();
		id = scritpEst.contTiro;
		GameObject.Find("Main Camera").GetComponent<movCam>().idAlvo = id;
	}
	GameObject ultimaPoeira ;
	public estl scritpEst;
	public bool mostrar = true;
	private int poeiraCont;
	public GameObject poeira;
	public int id;
	void LateUpdate() {
		if (transform.GetComponent<Rigidbody>()){
			if (ultimaPoeira){
				if (Vector3.Distance(ultimaPoeira.transform.position,transform.position)>1.5f){
					ultimaPoeira = (GameObject) Instantiate(poeira);
					ultimaPoeira.transform.position = transform.position;
					ultimaPoeira.tag = "poeira";
					// Counts 0 and 1 shrink the puff to 0.35 and advance, count 2 keeps the prefab
					// scale and resets, so two of every three later puffs are small.
					if (poeiraCont !=2){
						ultimaPoeira.transform.localScale = new Vector3(0.35f,0.35f,1);
						poeiraCont ++;
					}else{
						poeiraCont =0;
					}
				}
			}else{
				ultimaPoeira = (GameObject) Instantiate(poeira);
				ultimaPoeira.transform.position = transform.position;
				ultimaPoeira.tag = "poeira";
				if (transform.GetComponent<balaMetal>()){
						transform.GetComponent<balaMetal>().enabled = true;
				}

			}

		}
	}
	void OnCollisionEnter (Collision col){
		transform.GetComponent<contPoeira>().enabled = false;
		if (transform.GetComponent<balaMetal>()){
			transform.GetComponent<balaMetal>().enabled = false;

		}
		if (transform.GetComponent<balaMetal>()){
			transform.GetComponent<balaMetal>().enabled = false;
			
		}
		GameObject.Find("Main Camera").GetComponent<movCam>().janelaAberta = true;
		Destroy(gameObject.GetComponent<tiroSimples>());
		gameObject.transform.GetChild(0).GetComponent<AudioSource>().Stop();
	}
}
