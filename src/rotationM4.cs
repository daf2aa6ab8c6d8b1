/*
 * Steers a missile along up to five targets in alvos. Each frame it moves the missile forward
 * along its local Y and turns it only around Z toward alvos[i], where i is advanced by sensorM4
 * triggers. After five seconds, or on its first collision, the missile explodes and pushes nearby
 * rigidbodies.
 */
using UnityEngine;
using System;

public class rotationM4 : MonoBehaviour
{
	public int 				i;
	private GameObject 		expl;
	public bool				explodir = true;
	public float 			velocidade = 35;
	public float			lookAlvo=6.5f;
	/*-----------------------------------------------*/
	public GameObject[]		alvos = new GameObject[5];
	/*-----------------------------------------------*/
	public DateTime 		fim;
	/*-----------------------------------------------*/
	
	// Use this for initialization
	void Start () {
		
		/*----------- esplosão ----------*/
		if(explodir)
			expl= (GameObject)Resources.Load("explosaoMissel");
		/*------------tempo da vida-------*/
		fim = DateTime.Now.AddSeconds(5);
		/*-----------------------------------------------------------------------------*/
	}
	
	// Update is called once per frame
	void Update () {
		
		// The lifetime uses wall-clock time, so the five seconds keep running even when
		// Time.timeScale is changed.
		if(fim>DateTime.Now){
		
		transform.Translate(0,velocidade*Time.deltaTime,0);
		
		/*----------- calculando a mira e a rotação do missel --------*/
		
		if(i<5)
		{	
			Quaternion mira=new Quaternion();
			/*---------- verifica se não há erro quando um nulo é retornado  -------*/
			try
			{
				 // If alvos[i] is missing or destroyed, the exception is swallowed so the missile
				 // keeps flying for this frame.
				 mira = Quaternion.LookRotation((transform.position-alvos[i].transform.position),Vector3.forward);
			}catch(Exception){
			}		
			/*----------------------------------------------------------------------*/
			
			mira.x = 0;
			// Zeroing x and y keeps only the z and w parts, so the turn is limited to the Z axis
			// and the missile stays in the play plane.
			mira.y = 0;
			transform.rotation = Quaternion.Slerp(transform.rotation,mira,Time.deltaTime*6.5f);
		}
		/*-------------------------------------------------------------*/
		}else
			explosao();
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(explodir){
			explosao();
			if(col.gameObject.GetComponent<materialQuebrar>())
				col.gameObject.GetComponent<materialQuebrar>().destruir();
		}else
			Destroy(gameObject);
	}
	
	void explosao(){
		/*---------- testa se o objeto foi destruído antes de fazer a explosão os scripts de colisão de pendem do objeto here --------------*/
		try{
			
			// Collider é a classe base para todos os colisores no Unity.
			Vector3 explosionPos = transform.position;//posição da esplosão!
			
			Collider[] colliders = Physics.OverlapSphere(explosionPos, 10);//cria um array dos objetos que estão no entorno alvo.
			
			Instantiate(expl,transform.position,expl.transform.rotation);  //instancia o objeto
			
			foreach (Collider hit in colliders) {
				if (hit.rigidbody) {//se s esser um objeto com propriedades físicas
					hit.rigidbody.AddExplosionForce(3000, explosionPos, 7, 3);//aplica normalmente o conceito físico de unity que é forçar objetos baseado no raio e na massa.			
				}
			}			
			/*---------------destrói o objeto pai e desliga as partículas ------------*/	
			Destroy(gameObject.transform.parent.gameObject);  
			// Destroy only takes effect at the end of the frame, so the children are still
			// reachable here. The emitters are stopped and the first child is detached so its
			// particles outlive the parent.
			transform.GetChild(0).transform.GetChild(0).GetComponent<ParticleEmitter>().emit = false;
			transform.GetChild(0).transform.GetChild(1).GetComponent<ParticleEmitter>().emit = false;
			transform.GetChild(0).transform.parent=null;
			
		}catch(Exception){
		// Any failure above ends here and only this object is removed. Failures include a missing
		// parent or child, or an expl that was never loaded because explodir is false.
		Destroy(gameObject);
		}
	}
}
