/*
 * Drives one of three missiles fired together. Once iniciaContagem starts it, the missile flies
 * toward ptSeguir with the camera on it and explodes on contact or when its time runs out. The
 * static liberar array records which slots, chosen by idLiberar, have exploded. Each explosion
 * hands the camera to the next missile still flying, and the last one shakes the camera and
 * removes tiroSimples.
 */
using UnityEngine;
using System;

public class rotationTriplo : MonoBehaviour
{

	public 	bool inicia;
	private GameObject	expl;
	public 	GameObject	ptSeguir;
	public	bool		seguir;
	private int			i;
	private float		tempoVida=5;
	public	float		raio=10;
	public	float		forca=3000;
	public	int 		idLiberar;
	/// <summary>
	/// Shared by all three missiles. Every Start clears it, so all three must start before the
	/// first explosion or earlier flags are lost.
	/// </summary>
	public	static bool[] liberar = new bool[3];//estaticos para acesso geral por todos os objetos!!!!
	private int			id;//id do canhão q atirou
	/*-------------------------------------------------------------------------------*/
	public GameObject	somMisselLoc;
	public GameObject	somMisselExpl;
	
	
	// Use this for initialization
	void Start () {
		expl= (GameObject)Resources.Load("explosaoMissel");//carregando a explosão
		// id is the camera's shot count at spawn time, handed back to the camera when the last
		// missile explodes.
		id	= GameObject.Find("Main Camera").GetComponent<estl>().contTiro;
		liberar[0]=false;
		liberar[1]=false;
		liberar[2]=false;

		/*-------------------------- carregando sons dos mísseis ------------------*/
		somMisselExpl	= (GameObject)Resources.Load("sons/somMisselExpl");
		somMisselLoc	= (GameObject)Resources.Load("sons/somMisselLoc");
		/*------------------------------------------------------------------------*/
	}
	
	// Update is called once per frame
	void Update () {
	/*----------- calculando a mira e a rotação do missel --------*/
		if(inicia)
		{
			/*------- contagem de vida do missel ---*/
			if(tempoVida>=0)
			{
				/*----------- determina a direção do missel -------------*/
				if(seguir){
					// i counts the frames spent following, so the sensor is lit only once, on the
					// second frame of flight.
					if(i==1){
					ultimoPtsAnimar();
					}
					i++;
					GameObject.Find("Main Camera").GetComponent<movCam>().alvoAtual=1;
					GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual=gameObject;					
					transform.Translate(0,35*Time.deltaTime,0);
					Quaternion mira=new Quaternion();
					/*---------- verifica se não há erro quando um nulo é retornado  -------*/
					try
					{
						 mira = Quaternion.LookRotation((transform.position-ptSeguir.transform.position),Vector3.forward);
					}catch(Exception){
					}		
					mira.x = 0;
					mira.y = 0;
					transform.rotation = Quaternion.Slerp(transform.rotation,mira,Time.deltaTime*6.5f);
				}	
				/*-------------------------------------------------------------*/
			}else
				explosao();
			
			// Starts at 5, but iniciaContagem resets it to 6. It only runs down while inicia is
			// true.
			tempoVida-=Time.deltaTime;
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		// Collisions with sibling missiles are ignored, so the three can touch without setting
		// each other off.
		if(col.gameObject.GetComponent<rotationTriplo>()==false)
		{
			explosao();	
			if(col.gameObject.GetComponent<materialQuebrar>())
				col.gameObject.GetComponent<materialQuebrar>().destruir();	
			//matando os patinhos!! kkk
			if(col.gameObject.GetComponent<passarosZumbis>())
			col.gameObject.GetComponent<passarosZumbis>().mortePassaro();
		}
	}
	
	void explosao(){
			Vector3 explosionPos = transform.position;//posição da esplosão!
			// Every rigidbody within raio is gathered. With the defaults raio 10 and forca 3000,
			// the force radius of 7 leaves bodies between 7 and 10 units away unpushed.
			Collider[] colliders = Physics.OverlapSphere(explosionPos, raio);//cria um array dos objetos que estão no entorno alvo.
			Instantiate(expl,transform.position,expl.transform.rotation);  //instancia o objeto
			foreach (Collider hit in colliders) {
				if (hit.rigidbody) {//se s esser um objeto com propriedades físicas
					hit.rigidbody.AddExplosionForce(forca, explosionPos, 7, 3);//aplica normalmente o conceito físico de unity que é forçar objetos baseado no raio e na massa.			
				}
			}
			/*--------------- gerando sons dos mísseis ------------------*/
			Instantiate(somMisselExpl, transform.position,transform.rotation);//centraliza todos os sons no mesmo obj
			/*-----------------------------------------------------------*/
		liberar[idLiberar]=true;
		/*------------ testa se chegou no último missel para retornar tiro simples--------------*/
		if(liberar[0] && liberar[1] && liberar[2]){
			/*------esplosão causa estremecimento-----*/
			GameObject.Find("Main Camera").GetComponent<movCam>().Exposao();
			/*------esplosão retorna tiro simples-------*/
			GameObject.Find("Main Camera").GetComponent<movCam>().idAlvo=id;
			
			// A kinematic empty object at the blast point gives the camera a target that survives
			// the missile being destroyed.
			GameObject alvoMissel = new GameObject("alvoMissel");
			alvoMissel.transform.position = transform.position;
			alvoMissel.AddComponent<Rigidbody>();
			alvoMissel.rigidbody.isKinematic=true;
			
			GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual	=	alvoMissel;
			/*------- alterações do tiro simples liberando tiro simples -------*/
			Destroy(gameObject.GetComponent<tiroSimples>());
			print("ultimo");
		}else
		{
			Destroy(gameObject);
			try{/*testando se o próximo existe, senão criar um objeto virtual*/
				
				// The camera goes to the first slot not yet exploded, checked in order. For
				// example, if slot 0 has exploded and slot 1 is still flying, MisselT2's Missel
				// child becomes the target.
				if(!liberar[0]){
					GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual=GameObject.Find("MisselT1").transform.FindChild("Missel").gameObject;
					print("transferido 1 ");
					// Each return leaves before the parent is destroyed at the end of the method,
					// so on a handover only this object is removed.
					return;
				}
				else if(!liberar[1]){
					GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual=	GameObject.Find("MisselT2").transform.FindChild("Missel").gameObject;
					print("transferido 2 ");
					return;
				}
				else if(!liberar[2]){
					GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual=	GameObject.Find("MisselT3").transform.FindChild("Missel").gameObject;
					print("transferido 3 ");
					return;
				}
				
				
				
		}catch(Exception){
				
				// If the named missile can't be found, the lookup throws and the camera gets a
				// kinematic placeholder at this blast point instead.
				GameObject alvoMissel = new GameObject("alvoMissel");
				alvoMissel.transform.position = transform.position;
				alvoMissel.AddComponent<Rigidbody>();
				alvoMissel.rigidbody.isKinematic=true;
				GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual	=	alvoMissel;/*------ manda a camêra para o objeto no trajeto do último até que um último tiro tenha sido -------*/
			}	
		}
		/*------ destrói o objeto raiz / tronco do míssel --------*/
		Destroy(gameObject.transform.parent.gameObject);
	}
	/*---- inicia a contagem do tempo de exposão -------*/
	public void iniciaContagem(){	
		// The six seconds of flight count from this call, not from Start.
		tempoVida=6;
		inicia=true;
		
	}
	/*---- animar último sensor (ptToq) triplo para o trajeto do míssel -------*/
	public void ultimoPtsAnimar(){
		ptSeguir.GetComponent<sensor>().piscar=true;
		// Gives the sensor's light and its first child's material the same red used for a lit
		// waypoint.
		ptSeguir.gameObject.GetComponent<Light>().color  = new Color(.78f,.058f,.086f,1);
		ptSeguir.transform.GetChild(0).renderer.material.color = new Color(.78f,.058f,.086f,1);
	}
	
}
