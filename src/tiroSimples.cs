/*
 * Handles the press, drag and release shot. A press must first hit the object named tiro; dragging
 * then aims arma at the pointer and grows a power bar, and a release after 0.4 seconds fires.
 * Firing turns this object into a light, Z-locked rigidbody pushed along its local X, which the
 * camera follows. Input is ignored until movCam.excecaoLib is set.
 */
using UnityEngine;
using System.Collections;

public class tiroSimples : MonoBehaviour {
	
	private bool procAlvo;
	private bool ativar;
	private float potencia;
	private Vector3	posIni;
	private GameObject arma;
	private	bool seguir;
	private GameObject barraForca;
	private  float RG=0.7f;
	private int m=-1;
	
	public	int	raio;
	public	GameObject somTiro;
	
	/*----------- dummmys -------------*/	
	Vector3 p= new Vector3();//ponto do alvo
	
	public	bool imaAtivar;
	
	private float timeLiberar;
	// Use this for initialization
	void Start () {
		arma = GameObject.Find("arma");	
		System.Collections.ArrayList excecoes = new System.Collections.ArrayList(1);
		excecoes.Add(gameObject);//criando uma lista para adicionar como  uma exeção ao disparo da multitudes simultâneas
		
		GameObject.Find("Main Camera").GetComponent<movCam>().Exc=excecoes;//setando na variável dos air lock de exceções!
		
		posIni = GetComponent<CapsuleCollider>().center;//guardar o centro inicial!
		
		// The collider center is pushed 15 units back on Z while aiming and restored from posIni
		// in atirar.
		GetComponent<CapsuleCollider>().center=posIni+new Vector3(0,0,-15);//projetando o centro do collider!
		
		/*-------- barra de força ----------*/
		barraForca = (GameObject)Instantiate(Resources.Load("prefabs/barraForca"));
		barraForca.transform.position=transform.position+new Vector3(0,8,0);
		/*----------------som do único disparo de tiro de raios -------------------*/
		somTiro  = (GameObject)Resources.Load("sons/RaioTiro");
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(GameObject.Find("Main Camera").GetComponent<movCam>().excecaoLib)//evita toque antes da função começar a executar
		{				
			/*---- testa se foi iniciado o toque -------*/
			
			float distCam = 200;
			
			if(Input.touchCount > 0 || Input.GetMouseButton(0))
			{
				// timeLiberar counts how long the current press has lasted and is cleared on every
				// release.
				timeLiberar+=Time.deltaTime;
				
				RaycastHit hit = new RaycastHit();// ele tem que estar atualizando porque o  cenário é móvel
				
				Ray ray = Camera.main.ScreenPointToRay(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);//pega a pos do toque ou mouse em PC!
				
				// The aim point lies 2000 units along the pointer ray, and its Z is later matched
				// to arma's.
				p = ray.origin + ray.direction * distCam*10;//pega a posição absoluta da pos transformada do arto e transforma o ponto->alvo da coordenadas de visão do jogo
				
				/*--- inicia a procura do objeto alvo toucado ---*/
				bool liberarIniObj=false;
				// Once a press has hit tiro, procAlvo stays true, so the rest of the drag keeps
				// aiming even when the pointer leaves the object.
				if(procAlvo==false)
				liberarIniObj=iniciarAlvo(hit,ray,distCam*10);//inicia a busca pelo alvo na varredura	
				/*-----simula o shot------*/
				
				if((procAlvo==true || liberarIniObj==true))
				{	
					/*------ ativa barra de progressão ------*/
					if(barraForca)
						barraForca.transform.GetChild(0).renderer.enabled=true;
					/*--------------------------------------*/
					p.z=arma.transform.position.z;//iguala as posZ para evitar a inclinação tiro sempre no mesmo plano! posZ		 	
					calcPotencia();/* calcula a potência */	
					/*-- transforma o tamanho da barra ---*/
					if(barraForca)
						barraForca.transform.GetChild(0).transform.localScale = new Vector3(potencia/3500,transform.localScale.y,transform.localScale.z);
					/*----------------------------------- */

					arma.transform.LookAt(p);//mira no ponto
					procAlvo=true;				
				}				
			}
			else
			{
				/*--------- da acesso a variável de controle caso ainda não tenha atirado -----------*/
				if(timeLiberar>.4f && procAlvo==true){	
				// There is no input this frame, so p is still the aim point from the last held
				// frame.
				calcPotencia();/* calcula a potência */	
				atirar();	
				procAlvo=false;
				}
				timeLiberar=0;		
			}	
		}//--- liberação máquina de estado máxima
		/*------ controle de câmera --------*/
		if(seguir){
			GameObject.Find("Main Camera").GetComponent<movCam>().alvoAtual=1;//altera a câmera
			GameObject.Find("Main Camera").GetComponent<movCam>().AlvoAtual=gameObject;
			/*------- altera a exceção do objeto para não vir para sua posição inicial ------------*/
		}else
		{
			// Before firing, the bar's red channel pulses between about 0.5 and 1 at 2 units per
			// second. barraForca is only touched here while seguir is false, because atirar sets
			// seguir and destroys the bar together.
			Color cor= new Color(RG,0,0,1);
			barraForca.transform.GetChild(0).renderer.sharedMaterial.color=cor;
			RG+=2*Time.deltaTime*m;
			
			if(RG<=0.5f){
				m=1;
				}
			if(RG>=1){
				m=-1;
				}	
		}
	}/*---end LateUpdate----*/
	/*-------------------- calcula a força de saída do tiro ----------------------*/
	void calcPotencia(){
		// Power is 260 times the distance from p to Cube1, capped at 3500. A distance of 10 gives
		// 2600, and a distance of 15 gives 3900, clamped to 3500.
		float valor = 130*Vector3.Distance(p,GameObject.Find("Cube1").transform.position)*2;
		if(valor>3500){
			potencia=3500;
		}else{
			potencia=valor;
		}
	}
	/*--------------- atirar -------------------*/
	void atirar(){		
		/*------------- instancia o som do disparo do tiro -------------*/
		Instantiate(somTiro,transform.position,transform.rotation);
		seguir=true;/* para seguir o tiro caminhando com a câmera*/
		string tRaio;
		// raio 0 picks the default ray effect, and any other value picks the blue one.
		if(raio==0)
			tRaio="prefabs/raiosArma";
		else
			tRaio="prefabs/raiosArmaAzul";
		Instantiate(Resources.Load(tRaio),GameObject.Find("ImgArmaPedra").transform.position+new Vector3(0,0,-5),GameObject.Find("ImgArmaPedra").transform.rotation);
		GameObject.Find("Main Camera").GetComponent<movCam>().alvoAtual=1;
		/*----------------- altera centro do collider ----------------------*/
		Instantiate(Resources.Load("prefabs/vacuo"),transform.position,transform.rotation);
		GetComponent<CapsuleCollider>().center=posIni;//el arteto volta
		gameObject.GetComponent<CapsuleCollider>().radius=0.7f;
		gameObject.GetComponent<CapsuleCollider>().height=1.3f;
		/*-----------------------------------------------------------------*/
		/*----------- atribui propriedades físicas do rigidbody do objeto -------*/
		gameObject.AddComponent<Rigidbody>();
		// Rotation is locked to Z and position to the XY plane, matching the aim plane set from
		// arma's Z.
		gameObject.rigidbody.constraints=RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
		// The push goes along the object's own X axis, scaled by the power from the last
		// calcPotencia call.
		gameObject.rigidbody.AddRelativeForce(new Vector3(1,0,0)*potencia);
		gameObject.rigidbody.mass=0.05f;	
		/*----------------------------------- Speed controlle ------------------------------------------*/		
		gameObject.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		gameObject.rigidbody.drag = 0.05f;
		gameObject.rigidbody.angularDrag = 0.0f;
					
		procAlvo=false;
		Destroy(barraForca);//apaga a barra finalizar!!
		estl.apagarPoeira();//apaga as poeiras da sombra!
	}
	/*---------- inicia o alvo ---------*/
	bool iniciarAlvo(RaycastHit hit, Ray ray, float distCam){
		
		 // Only a hit on an object named exactly tiro starts aiming. hit is a local copy, so the
		 // caller gets no hit data back.
		 if(Physics.Raycast(ray, out hit, distCam))
			{
				/*---------- quem é o alvo? -------------*/
				if(hit.transform.name=="tiro")
					return(true);
				else
					return(false);	
				/*------------------------------------- */
			}
		 else
		 	return(false);
	}
	/*---------------- ativa a recarga ao colidir -------------*/
	void OnCollisionEnter(Collision col)
	{
		/* ativa o air Lock de recarga da câmera */
		GameObject.Find("Main Camera").GetComponent<movCam>().recarregar=true;
		
	}
}
