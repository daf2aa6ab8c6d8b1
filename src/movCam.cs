using UnityEngine;
using System.Collections;

public class movCam : MonoBehaviour {
	
	
	public int alvoAtual;
	
	//zoom
	private float zoom;
	
	public Transform[] pontosIniciais;
	
	public float[] velocidades;
	
	private int ptInicial;
	
	//add plano de fundo
	public GameObject plano1;
	public GameObject plano2;
	public GameObject plano3;
	
	
	
	//Medidor de Fps
	private int fps;
    private int auxFps = 0;
    private int segundo;
	
	
	//stilo dos texto da tela
	private GUIStyle stPontos;
		
	//haviliita o botao de mostrara radar na tela;
	private bool opcaoRadar;
	
	
	//alvo atual
	public GameObject AlvoAtual;
	
	private GameObject alvoTouch;
	
	
	//alvo tangivel
	public bool alvoExplodiu;
	public int idAlvo;
	
	//travar a camera em excecoes
	public bool excecaoLib = true;
	
	private bool excEncontrada;
	
	private bool primeiroCiclo = true;
	
	private float tamanhoVertical;
	private float tamanhoHorizontal;
	
	//var dos botoes da tela
	
	private Texture imgZoomMais;
	private Texture imgZoomMenos;
	private Texture imgRadar;
	private Texture imgRecarregar;
	
	//variaveis de controle da camera
	private float velocidadeCam = 0.3f;
	
	public float zoomMinimo = 25;
	public float zoomMaximo = 45;
	public float zoomMedio = 25;
	
	public float Xmin = -43f;
	public float Xmax = 87f;
	
	public float Ymin = 13f;
	public float Ymax = 88f;
	
	public bool seguirIma;
	
	//variaves de controle do touch da camera
	private float timeTouch;
	private float timeTouchSaida;
	private Vector2 touchEspera;
	
	//variaves touch auxiliares
	private int qtdTouch = 0;
	
	public static int pontosFase = 0;
	
	private float tempo = 50;
	
	private Vector3 p = new Vector3();
	
	public System.Collections.ArrayList Exc = new System.Collections.ArrayList();
		
	
	public bool janelaAberta = true;
	
	float timeStandBy = 500;
	
	public bool[] liberar = new bool[3];
	
	private float timePublicidade = 0;
	
	private bool publicidade = false;
	
	private float zoomSpeed = 0.05f;
	
	private float previousDistance = 0;
	
	private int mostrar =0;
	
	public int sobreviventes;
	
	private int sobreviAnt;
	
	private bool FinalizaIntro = false;
	
	private Vector3 ultPosCam = new Vector3();
	
	
	private bool exec = false;
	
	public bool recarregar = false;
	
	public bool menuAtivo = true;
	
	private int erro;
	
	
	
	void Start () {
		
			GetComponent<Camera>().farClipPlane = 250;
			
			zoomMaximo = 40f;
			
			pontosFase = 0;
		
			//define o tamanho inicial da camera
			GetComponent<Camera>().orthographicSize = zoomMaximo;
			
			//segundo
			segundo = System.DateTime.Now.Second;
			
			
			
	        //define as opcoes do stilo dos textos da tela
	        stPontos = new GUIStyle();
	        stPontos.fontStyle = FontStyle.Normal;
		    stPontos.font = Resources.Load("berlin-sans-fb-demi-bold", typeof(Font)) as Font;
	        stPontos.fontSize = 35;
	        stPontos.normal.textColor = Color.red;
			
			
			tamanhoVertical = camera.orthographicSize;
			tamanhoHorizontal = tamanhoVertical * Screen.width / Screen.height;
			
			//verifica se é pra mostrar o radar, se tiver cria um radar
			Color newColor = new Color(1, 1, 1, 1.0f);
			
			GameObject[] planos = GameObject.FindGameObjectsWithTag("PLANO_1");
			
			foreach(GameObject plano in planos){
				plano.renderer.sharedMaterial.color = newColor;
				opcaoRadar = true;
			}
			
			
			//preenche os botoes da tela
			imgZoomMais = (Texture)Resources.Load("logoZoomMais");
			imgZoomMenos = (Texture)Resources.Load("logoZoomMenos");
			imgRadar = (Texture)Resources.Load("sacaner");
			imgRecarregar = (Texture)Resources.Load("BTRecarregar");
			
			//var global do alvo tocado
			alvoTouch = new GameObject("AlvoTouch");
			alvoTouch.transform.position = transform.position;
			
			sobreviAnt = sobreviventes;
			
			
			DadosFases busca = GameObject.Find("ConfigFases").GetComponent<DadosFases>();
			Xmax = busca.Xmax;
			Xmin = busca.Xmin;
			Ymin = busca.Ymin;
			Ymax = busca.Ymax;
			
			zoomMaximo = busca.ZoomMax;
			zoomMinimo = busca.zoomMin;
			zoomMedio = busca.ZoomMed;
			
			Instantiate ( Resources.Load("sons/EntradaSom"), transform.position, transform.rotation);
			
			iniciaPublicidade.BannerFase();
			this.gameObject.AddComponent<publicidadeFullScrren>();
			this.gameObject.GetComponent<publicidadeFullScrren>().StartFull();
		}
		
		
		void LateUpdate(){
			//conforme a camera se mover os planos de fundo se movem junto 
			//(cria o efeito do cenario ao longe que se mexe pouco ao contrario do primeiro plano q
			// ou do ultimo que se movem junto como a camera naturalmente)
			
			float CamPosX = transform.position.x;
			
			float CamPosY = transform.position.y;
			
			if(plano1){
				plano1.transform.position = new Vector3( (CamPosX*0.4f) , plano1.transform.position.y  , plano1.transform.position.z );
			}
			
			if(plano2){
				plano2.transform.position = new Vector3( CamPosX*0.7f , plano2.transform.position.y  , plano2.transform.position.z );
			}
			
			if(plano3){
				plano3.transform.position = new Vector3( CamPosX*0.95f , plano3.transform.position.y  , plano3.transform.position.z );
			}
			
			//comando de zoom da camera
			if(gameObject.GetComponent<estl>().contTiro != -1){
				if(Input.touchCount == 2 &&
			       (Input.GetTouch(0).phase == TouchPhase.Began ||
			        Input.GetTouch(1).phase == TouchPhase.Began))
			    {
					
			        previousDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			    }
				else if(Input.touchCount == 2)
				{
				    if(Input.GetTouch(0).phase == TouchPhase.Moved ||
				       Input.GetTouch(1).phase == TouchPhase.Moved)
				    {
						timeTouch = 0;
						
						float currentDistance;
				        var position1 = Input.GetTouch(0).position;
				        var position2 = Input.GetTouch(1).position;
						
				        currentDistance = Vector2.Distance(position1, position2);
						
						float resultado = (previousDistance - currentDistance) * zoomSpeed + gameObject.transform.GetComponent<Camera>().orthographicSize;
						
						if(resultado <= zoomMaximo && resultado >= zoomMinimo){
							
							gameObject.transform.GetComponent<Camera>().orthographicSize += (previousDistance - currentDistance) * zoomSpeed;
						}
				        previousDistance = currentDistance;
						
						timeTouchSaida = Time.deltaTime;
						
						ajustaZoom();
					}
				}
				
				
				
				if((timeTouch >= 0.3f || timeTouch == 0) && !excEncontrada && !excecaoLib){		
					movTouch(touchEspera);
				}else if (timeTouch > 0){
					timeTouch += Time.deltaTime;
				}
				
				if(timeTouchSaida > 0){
					timeTouchSaida += Time.deltaTime;	
				}
				
				
				
				//comando da camera livre
				if((Input.touchCount == 1 || Input.GetMouseButton(0)) && gameObject.GetComponent<estl>().contTiro >= 0
				   && (timeTouchSaida > 0.3f || timeTouchSaida == 0)){
					
					timeTouch += Time.deltaTime;
					
					timeTouchSaida = 0;
					
					if(//caso o tiro atual esteja em movimento
					   gameObject.GetComponent<estl>().contTiro >= 0 && 
					   seguirIma && 
					  gameObject.GetComponent<estl>().tiros[gameObject.GetComponent<estl>().contTiro] == 1)
					{
						//desativa qualquer movimento da camera
						return;
					}
					
					
					
					if(excEncontrada && excecaoLib){
						
						timeTouch = 0;
						return;
					}
					
					if(timeTouch >= 0.3f){
						movTouch(touchEspera);
					}
					
					alvoAtual = 2;
					
				}else{
					excEncontrada = false;
					tempo = 50;
					primeiroCiclo = true;
					
					if (seguirIma && gameObject.GetComponent<estl>().contTiro >= 0 &&
						gameObject.GetComponent<estl>().tiros[gameObject.GetComponent<estl>().contTiro] == 1){
						seguirIma = false;
					}
				}
			}
			
			switch(alvoAtual){		
			case 0:
			DemoIntro();
				break;
				
			case 1:
			AlvoTiro();
				break;
				
			case 2:
			//caso a janela tenha passado
			if(transform.position.x - tamanhoHorizontal <= Xmin + 2f && janelaAberta){
		
			proximoAlvo();
		
			}
			
			
			StandBy();
				break;
			}
			
			if(transform.position.x - tamanhoHorizontal <= Xmin + 2f && janelaAberta 
				&& mostrar != gameObject.GetComponent<estl>().contTiro)
			{
				
				if(sobreviAnt > sobreviventes){
					
				GameObject.Find("Robo").GetComponent<Intro>().feliz();
				
				}else{
					
					GameObject.Find("Robo").GetComponent<Intro>().bravo();
					
				}
				
				sobreviAnt = sobreviventes;
				
				mostrar++;
			}
			
			if(timePublicidade >= 7){
				if(publicidade){
					
					iniciaPublicidade.BannerFase();
					
					timePublicidade = 0;
				}
				else{
					
					iniciaPublicidade.BannerMenu();
					
					timePublicidade = 3;
				}
				
				publicidade = !publicidade;
			}else{
				
				timePublicidade += Time.deltaTime;
				
			}
		
		}
		
		
		void StandBy(){
			
			
			if(gameObject.GetComponent<estl>().contTiro < 0){
				
				alvoAtual = 0;
				
				return;
			}
			
			ajustaZoom();
			
			LimitePosicao(Vector3.MoveTowards(transform.position, alvoTouch.transform.position, 50 * Time.deltaTime));
		}
		
		public void liberaSaidaExcecao(){
			
			timeTouchSaida = 0;
			
			excEncontrada = false;
			tempo = 50;
			primeiroCiclo = true;
			timeTouch = 0.3f;
		}
	
		void movTouch(Vector2 posTelaCl){
			
			if(gameObject.GetComponent<estl>().contTiro == -1){
				proximoAlvo();
			}
			
			
			float distacVisao = 500;
			
    		RaycastHit hit;
			
			hit = new RaycastHit();
			Ray ray;
			
			//pega a posicao do click na tela em um raio para descobrir na imagem touch
			Camera camera = Camera.main;
			
			if (Input.touchCount > 0){
             Touch touch = Input.GetTouch(0);
			
			
			ray = camera.ScreenPointToRay(touch.position);
			
			
			}else{
			ray = camera.ScreenPointToRay(Input.mousePosition);	
			}
			
			p = ray.origin + ray.direction * distacVisao * 10;
			
			
			//fazi a colisao com o raio, nivele de distancia ao alvo (10)
			if(Physics.Raycast (ray,out hit,distacVisao)){
			
			
			foreach(GameObject exAtual in Exc){
				
				//apaga as excetoes nao encontradas
				if(exAtual){
				
				
				//verifica se a excecao esta presente
				if(exAtual.transform == hit.transform){
					
					excEncontrada = true;
					
					//caso seja o primeiro ciclo da funcao
					if(primeiroCiclo){
						
					//trava a opcao de seguir o alvo
					excecaoLib = true;
						
					//da retorno sem fazer mais acoes
					return;
					}
					//finaliza a liberacao de movimento
					excecaoLib = false;
				}
				
				}else{
					
				excEncontrada = false;
				
				}		
			}		
			}else{
				excEncontrada = false;
			}
			primeiroCiclo = false;
			
			
			//a partir do fim da exceção
			
			//var com a posicao do click
			Vector2 posTela = posTelaCl;
			
			//caso seja touch
			if(Input.touchCount > 0){
			
			posTela = Input.GetTouch(0).position;
			
			}else{
			
			//caso seja mouse
			
			posTela = new Vector2(Input.mousePosition.x - Screen.width/2, Input.mousePosition.y - Screen.height/2);
			
			}
			
			//capta o raio de luz da tela
			Ray ray2;
			
			ray2 = Camera.main.ScreenPointToRay(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);
		
			var p2 = ray2.origin + ray2.direction * 200 * 10;
			
			p2.z = transform.position.z;
			
			alvoTouch.transform.position = p2; 
			
			p2.y = transform.position.y;
			
			//caso o toque esteja perto da arma, carrega o proximo alvo
			if(Vector3.Distance(p2,GameObject.Find("arma").transform.position) <= 15){
			
				proximoAlvo();
			
			}
			
			alvoAtual = 2;
			
			timeTouch = 0;
			
			touchEspera = new Vector2();
			
			
		}
		
		
		public void Exposao(){
			
			print("exsplodiu");
			
			alvoExplodiu = true;
			
		}
		
		void AlvoTiro(){
			
			
			ajustaZoom();
			
			//caso seja a primeira execucao
			//encontra qual alvo seguir
			if(!AlvoAtual && gameObject.GetComponent<estl>().contTiro == -1){
				proximoAlvo();
			}
			
			
			//caso o alvo exista
			if(AlvoAtual){
			
			//caso o alvo seja um rigidbody e o alvo ja tenha explodido
			if(AlvoAtual.rigidbody && alvoExplodiu ){
				
				//caso a velocidade do alvo seja muito pequena e tenha outro alvo
				//pra seguir
				if(AlvoAtual.rigidbody.velocity.magnitude < 0.2f){
					
					//encontra os alvos que tenham interacao com o mundo
					GameObject[] alvos = GameObject.FindGameObjectsWithTag("mov");
					
					bool controN = true;
					
					//ciclo de alvos encontrados
					foreach(GameObject alvoAt in alvos){
						
						
						//caso ativo tenha movimento
						if(alvoAt.rigidbody){
							if(alvoAt.rigidbody.velocity.magnitude > 0.2f){
								
								//novo alvo
								AlvoAtual = alvoAt.gameObject;
								
							controN = false;
							}
						}
						
					}
					
					//caso nao encontre nenhum alvo movimentado
					if(controN){
					
					if(timeStandBy > 0){
						timeStandBy -= Time.deltaTime;
						
					}else{
							proximoAlvo();
						}
						
						
					}
					}
				}
			}
			
			//caso o alvo nao exita e ainda exista tiros
			else if(gameObject.GetComponent<estl>().contTiro != -1){
					
					if(timeStandBy > 0){
						
					//caso o tiro seja um tiro triplo
					
					//encontra os alvos que tenham interacao com o mundo
					GameObject[] alvos = GameObject.FindGameObjectsWithTag("mov");
					
					bool controN = true;
					
					//ciclo de alvos encontrados
					foreach(GameObject alvoAt in alvos){
						
						
						//caso ativo tenha movimento
						if(alvoAt.rigidbody){
							if(alvoAt.rigidbody.velocity.magnitude > 0.2f){
								
							controN = false;
							
							//novo alvo
							AlvoAtual = alvoAt.gameObject;
							}
						}
						
					}
					
					//caso nao encontre nenhum alvo movimentado
					if(controN){
					
				AlvoAtual = GameObject.Find("alvoMissel").gameObject;
						
						}
						
						
						
					}else{
				proximoAlvo();
			}
			}
			
			//caso o proximo alvo faiou tente outro
			if(!AlvoAtual){
				alvoAtual = 2;
			}else{
				
			//caso o zoom 
			
				if(zoom > 0.8f){
				
					GetComponent<Camera>().orthographicSize += 0.13f;
				
					zoom -= 0.1f;
				
				}else if(zoom < -0.8f){
				
					GetComponent<Camera>().orthographicSize -= 0.13f;
				
					zoom += 0.1f;
				
				}
			
			LimitePosicao(Vector3.MoveTowards(transform.position, AlvoAtual.transform.position, Time.deltaTime * 230));
			
			}
		}
		
		//caso seja o primeiro alvo da fase
		//mostra o tiro da camera
		void DemoIntro(){
			
			//ajuste no zoom
			//caso chegue no zoom maximo e ainda nao tenha aparecido ojogo
			if(GetComponent<Camera>().orthographicSize <= zoomMedio +0.5f){
				
				if(!FinalizaIntro){
				if(!exec){
					exec = true;
					
				bool[] controle = LimitePosicao(Vector3.MoveTowards(transform.position, GameObject.Find("arma").transform.position, 75 * Time.deltaTime));
					
					//verifica se chegou chegou no alvo
					Vector3 trans = transform.position;
					
					trans.z = GameObject.Find("arma").transform.position.z;
					
					trans.y = GameObject.Find("arma").transform.position.y;
					
					if(Vector3.Distance(trans,GameObject.Find("arma").transform.position) <= 15 || controle[0]){
						
					FinalizaIntro = true;
						
					}
					
					exec = false;
				}
				
				
				}else{
					
				alvoAtual++;
				
				idAlvo = -1;
				
				proximoAlvo();
				
				}
				
			}else{
			
		//diminui o visor da camera;	
		try{
		GetComponent<Camera>().orthographicSize -= 7f*Time.deltaTime;
			LimitePosicao( new Vector3(this.transform.position.x + 11.5f*Time.deltaTime , this.transform.position.y + -7f*Time.deltaTime, 0) );
	     }catch{
		}
		}
		}
		
		void OnGUI() {
			if(menuAtivo && !MenuInterFases.MenuInterFasesAtivo){
			
			//pontos da fase
			GUI.Label(new Rect(Screen.width - 90 , 5 , 80 , 20 ), pontosFase.ToString() , stPontos);
				
				
			//setas de zoom
			if(alvoAtual > 0){
				if (GUI.Button (new Rect(0,Screen.height - Screen.height / 12 * 2,Screen.width / 18,Screen.height / 12.5f), imgZoomMenos, stPontos)) {
				if(GetComponent<Camera>().orthographicSize + zoom < zoomMaximo){
				
				zoom += 3f;
				
				}
				} 
				
				
				if (GUI.Button (new Rect(0,Screen.height - Screen.height / 12,Screen.width / 18,Screen.height / 12.5f), imgZoomMais, stPontos)) {
				if(GetComponent<Camera>().orthographicSize + zoom > zoomMinimo){
				zoom -= 3f;
				
				}
				}
				
				if(recarregar){
				if (GUI.Button (new Rect(Screen.height / 12.5f * 1.2f ,Screen.height - Screen.height / 12 * 2 , Screen.width / 18 * 2 ,Screen.height / 12.5f * 2), imgRecarregar, stPontos)) {
					proximoAlvo();
					recarregar = false;
				} 
				}
				
			if(opcaoRadar){
				if (GUI.Button (new Rect(0,Screen.height - Screen.height / 12 * 3,Screen.width / 18,Screen.height / 12.5f), imgRadar, stPontos)) {
				if( !gameObject.GetComponent<radar>() ){
				gameObject.AddComponent<radar>();
				}
				} 
			}
			}
	        }
		}
		
		public void proximoAlvo(){
			
			if(Intro.liberado){
			
			
			recarregar = false;
			
			janelaAberta = false;
			
			//caso exista algum tiro a mais ou igual
			if(gameObject.GetComponent<estl>().contTiro < gameObject.GetComponent<estl>().tiros.GetLength(0)){
				
				switch(GameObject.Find("Main Camera").GetComponent<estl>().tpAlvo)
				{
					
				case 0:
				
				//carrega a o proximo tiro e coloca na poção de liberação da camera
				GameObject.Find("Main Camera").GetComponent<estl>().carregaTiro(idAlvo);
				AlvoAtual = GameObject.Find("tiro");
				
				timeStandBy = 3;
				
				//define o tipo do alvo atual
				alvoAtual = 1;
				
				//alvo tangivel
				alvoExplodiu = false;
				break;

				case 1:

				//carrega a o proximo tiro e coloca na poção de liberação da camera
				GameObject.Find("Main Camera").GetComponent<estl>().carregaTiro(idAlvo);
				AlvoAtual = GameObject.Find("tiro");
				timeStandBy = 3;
				
				//define o tipo do alvo atual
				alvoAtual = 1;
				
				//alvo tangivel
				alvoExplodiu = false;
        		break;	

				case 2:

				//carrega a o proximo tiro e coloca na poção de liberação da camera
				GameObject.Find("Main Camera").GetComponent<estl>().carregaTiro(idAlvo);
				AlvoAtual = GameObject.Find("Missel");
				timeStandBy = 3;
				
				//define o tipo do alvo atual
				alvoAtual = 1;
				
				//alvo tangivel
				alvoExplodiu = false;
        		break;	
				
				case 3:
				
				//carrega a o proximo tiro e coloca na poção de liberação da camera
				GameObject.Find("Main Camera").GetComponent<estl>().carregaTiro(idAlvo);
				AlvoAtual = GameObject.Find("Missel");
				timeStandBy = 3;

				//define o tipo do alvo atual
				alvoAtual = 1;

				//alvo tangivel
				alvoExplodiu = false;
        		break;
			}
				
			}
			
			}
		}
		
		
		bool[] LimitePosicao(Vector3 pos){
			
			
			bool[] controValor = new bool[2];

		//bloqueia a camera

		tamanhoVertical = camera.orthographicSize;
		tamanhoHorizontal = tamanhoVertical * Screen.width / Screen.height;
		
		pos.z = transform.position.z;
			//limite no eixo X
		if(pos.x - tamanhoHorizontal > Xmin && pos.x + tamanhoHorizontal < Xmax){
			
			controValor[0] = false;
			
		}else{
			
			pos.x = transform.position.x;
			
			controValor[0] = true;
			
		}
			
			
			//limite no eixo Y
			if(pos.y - tamanhoVertical > Ymin && pos.y + tamanhoVertical < Ymax){
			
			controValor[1] = false;
			
			}else{
			
			pos.y = transform.position.y;
			
			controValor[1] = true;
			
				}
		
		//ajusta as posicoes da camera
		
		transform.position = pos;
			
			return controValor;
		}
		
		void ajustaZoom(){
			
			Vector3 att = transform.position;
			
			//caso o zoom 
			
				if(zoom > 0.8f){
				
					GetComponent<Camera>().orthographicSize += 0.13f;
				
					zoom -= 0.1f;
				
				}else if(zoom < -0.8f){
				
					GetComponent<Camera>().orthographicSize -= 0.13f;
				
					zoom += 0.1f;
				
				}
			
			if (transform.position.y - GetComponent<Camera>().orthographicSize < Ymin) {
			
			att.y +=  Ymin - transform.position.y + GetComponent<Camera>().orthographicSize + 0.1f;
				
			}
			if (transform.position.y + GetComponent<Camera>().orthographicSize > Ymax) {
			
			att.y += Ymax - transform.position.y - GetComponent<Camera>().orthographicSize - 0.1f;
				
			}
			if (transform.position.x - tamanhoHorizontal < Xmin ) {
			
			att.x = Xmin + tamanhoHorizontal + 0.1f;
				
			}
			
			
			if (transform.position.x + tamanhoHorizontal > Xmax ) {
			
			att.x = Xmax - tamanhoHorizontal - 0.1f;
				
			}
			
			transform.position = att;
		}
		
		
		public static int numFase(){
			
			return System.Convert.ToInt32(Application.loadedLevelName.Substring(4 , 3) );
			
		}
}
