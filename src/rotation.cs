/*
 * Flies a missile along its local Y axis, steering toward the object named by i while movCam
 * follows it. When tempoVida runs out, or on a collision with explodir set, explosao pushes nearby
 * rigidbodies, spawns effects and notifies movCam. If no M1 to M3 remain, it also leaves a marker
 * object as the camera target. Without explodir, a collision only moves the camera to the first
 * remaining M.
 */
using UnityEngine;

public class rotation : MonoBehaviour {	
	private GameObject expl;
	private int id;
	public int i=1;
	public bool explodir=true;
	public float velocidade=35f;
	public GameObject M1;
	public GameObject M2;
	public GameObject M3;
	public float lookAlvo=6.5f;
	public float tempoVida=6;
	public GameObject somMissel;
	public GameObject somExplosao;
	
	
	void Start () {	
		
		if(explodir)
			expl=(GameObject) Resources.Load("explosaoMissel");
		
		// id is the shot count at launch, which explosao hands to movCam as idAlvo.
		id=GameObject.Find("Main Camera").GetComponent<estl>().contTiro;
		if(somMissel){
			somMissel=(GameObject) Instantiate(somMissel,this.transform.position,this.transform.rotation);
			somMissel.transform.parent=this.gameObject.transform;
		}
	}

	void Update () {
		if (tempoVida>=0){			
			
			GameObject.Find("Main Camera").GetComponent<movCam>().alvoAtual=1;
			GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual=this.gameObject;
			this.transform.Translate(0,velocidade*Time.deltaTime,0);
			Quaternion novaRotacao=new Quaternion();
			try {
				// The look direction points from the target to the missile; if no object has the
				// name i, the exception is caught and novaRotacao keeps its default value.
				novaRotacao=Quaternion.LookRotation(this.transform.position-GameObject.Find(i.ToString()).transform.position,Vector3.forward);
			}catch{}
			// Clearing x and y keeps only the z and w components, and Slerp at 6.5 times deltaTime
			// eases toward that.
			novaRotacao.x=0;
			novaRotacao.y=0;
			this.transform.rotation=Quaternion.Slerp(this.transform.rotation,novaRotacao,Time.deltaTime*6.5f);
			tempoVida-=Time.deltaTime;
		}else {
			explosao();
		}
	}
	
	void OnCollisionEnter(Collision col){		
		if(explodir) {
			explosao();
			if(col.gameObject.GetComponent<materialQuebrar>()){
				col.gameObject.GetComponent<materialQuebrar>().destruir();
			}
			if(col.gameObject.GetComponent<passarosZumbis>()){
				col.gameObject.GetComponent<passarosZumbis>().mortePassaro();
			}
		}else{												
			if(M1){				
				GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual=M1;
			}else if(M2){
				GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual=M2;				
			}else if(M3){
				GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual=M3;				
			}
		}			
	}
	
	void explosao(){
		try{
		Vector3 explosionPos = transform.position;			
		// Objects within 10 units are collected, but the force uses radius 7 with an upward
		// modifier of 3.
		Collider[] colliders = Physics.OverlapSphere(explosionPos, 10);
		Instantiate(expl,this.transform.position,expl.transform.rotation);		
		foreach (Collider hit in colliders) {
			if(hit.rigidbody){
				hit.rigidbody.AddExplosionForce(3000f, explosionPos, 7, 3);				
			}
		}
		if(somExplosao){
			Instantiate(somExplosao,this.transform.position,this.transform.rotation);
		}
		// Destroy is deferred to the end of the frame, so the first child can still stop its two
		// emitters and be detached, which keeps it in the scene after the parent goes. If any step
		// throws, only this object is destroyed.
		Destroy(this.gameObject.transform.parent.gameObject);
		this.transform.GetChild(0).transform.GetChild(0).GetComponent<ParticleEmitter>().emit=false;
		this.transform.GetChild(0).transform.GetChild(1).GetComponent<ParticleEmitter>().emit=false;
		this.transform.GetChild(0).transform.parent=null;
		}catch{
			Destroy(this.gameObject);
		}
		 
		GameObject.Find("Main Camera").GetComponent<movCam>().alvoExplodiu=true;
		GameObject.Find("Main Camera").GetComponent<movCam>().recarregar=true;
		// Only when M1 to M3 are all gone does the missile hand the camera a kinematic marker at
		// its position and destroy itself.
		if(M1==null && M2==null && M3==null){
			GameObject.Find("Main Camera").GetComponent<movCam>().idAlvo=id;
			GameObject alvoMissel=new GameObject("alvoMissel");
			alvoMissel.transform.position=this.transform.position;
			alvoMissel.AddComponent<Rigidbody>();
			alvoMissel.rigidbody.isKinematic=true;
			GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual=alvoMissel;
			Destroy(this.gameObject.GetComponent<tiroSimples>());
			GameObject.Find("Main Camera").GetComponent<movCam>().janelaAberta=true;
			Destroy(this.gameObject);
		}
	}	
	
	/// <summary>
	/// Sets seguir on each remaining M and removes the flight sound.
	/// </summary>
	public void PersegPtsIndi(){
		if(M1){
			M1.GetComponent<rotationTriplo>().seguir=true;
		}
		if(M2){
			M2.GetComponent<rotationTriplo>().seguir=true;
		}
		if(M3){
			M3.GetComponent<rotationTriplo>().seguir=true;
		}
		if(somMissel)
			Destroy(somMissel);
	}
}
