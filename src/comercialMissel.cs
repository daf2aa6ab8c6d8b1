/*
 * Flies a missile along its local Y axis, easing toward alvo, and blows it up when tempo reaches
 * tempoExplosao or on impact with explodir set. A timed blast frees objects tagged fisica from
 * kinematic mode and throws bodies within 10 units outward. Impact blasts break materialQuebrar
 * targets, kill passarosZumbis targets and hand the camera a kinematic marker at the blast point.
 */
using UnityEngine;

public class comercialMissel : MonoBehaviour {
	public System.DateTime fim;
	GameObject expl;
	public int i = 1;
	public bool explodir = true;
	public float velocidade = 75f;
	public float lookAlvo = 0.5f;
	public GameObject alvo;
	public GameObject M1,M2,M3;
	private float tempo;
	public float tempoExplosao;
	public GameObject exposao;
	void Start () {
		expl = (GameObject)Resources.Load("explosaoMissel");
	}
	
	void Update () {
		transform.Translate( 0,velocidade * Time.deltaTime,0 );
		Quaternion mira = new Quaternion();
		try{
			mira = Quaternion.LookRotation(transform.position - alvo.transform.position, Vector3.forward);
		}catch{
		}
			// Keeping only z and w leaves a turn about the Z axis, and Slerp closes about 1.5
			// times deltaTime of the remaining gap each frame.
			mira.x = 0;
			mira.y = 0;
			transform.rotation = Quaternion.Slerp(transform.rotation, mira, Time.deltaTime*1.5f);
		tempo += Time.deltaTime;
		if (tempo >= tempoExplosao){
			Instantiate (exposao, gameObject.transform.position, exposao.transform.rotation);
			// Destroy is carried out at the end of the frame, so the code below can still read
			// this object's position.
			Destroy (gameObject);
			GameObject[] list = GameObject.FindGameObjectsWithTag ("fisica");
			foreach(GameObject a in list)
				a.rigidbody.isKinematic = false;
			Vector3 pos = transform.position;
			Collider[] hitColliders = Physics.OverlapSphere(pos, 10);
			foreach (Collider col in hitColliders){
				if (col.rigidbody){
					col.rigidbody.AddExplosionForce(100000, pos, 10000f) ;
				}
			}
		}
	}
	void OnCollisionEnter (Collision col){
		if (explodir){
			explosao();
			if (col.gameObject.GetComponent<materialQuebrar>())
				col.gameObject.GetComponent<materialQuebrar>().destruir();
			if (col.gameObject.GetComponent<passarosZumbis>())
				col.gameObject.GetComponent<passarosZumbis>().mortePassaro();

		}else{
			Destroy(gameObject);
		}
	}
	void explosao(){
		try{
			print ("exlpodir");
			// Destroy is deferred here too, so position and children stay readable; any exception
			// falls back to plain destruction, and the camera hand-off below still runs.
			Destroy(gameObject);
			Vector3 pos = transform.position;
			Collider[] hitColliders = Physics.OverlapSphere(pos, 10);
			
			Instantiate (expl, transform.position, expl.transform.rotation);
			foreach (Collider col in hitColliders){
				if (col.rigidbody){
					col.rigidbody.AddExplosionForce(3000, pos, 7f, 3f) ;
				}
			}
			Destroy (gameObject.transform.parent.gameObject );
			transform.GetChild(0).transform.GetChild(0).GetComponent<ParticleEmitter>().emit = false;
			transform.GetChild(0).transform.GetChild(1).GetComponent<ParticleEmitter>().emit = false;
			transform.GetChild(0).transform.parent = null;
		}catch{
			Destroy(gameObject);
		}

		// An empty object with a kinematic Rigidbody marks the blast point as the camera's new
		// AlvoAtual.
		GameObject alvoMissel = new GameObject("alvoMissel");
		alvoMissel.transform.position = transform.position;
		alvoMissel.AddComponent<Rigidbody>();
		alvoMissel.rigidbody.isKinematic = true;
		GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual = alvoMissel;
		Destroy(gameObject.GetComponent<tiroSimples>());
		GameObject.Find("Main Camera").GetComponent<movCam>().janelaAberta = true;
	}
}
