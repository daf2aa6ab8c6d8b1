/*
 * Runs a physics-driven bird target: on start it registers itself with the main camera's estl
 * component and picks a random sprite frame. Each frame it steps the sprite through four timed
 * columns. Collisions choose a sprite row by impact speed, and a hard enough hit destroys the
 * bird, adds ptGanhos to movCam.pontosFase and spawns Morte in front of it.
 */
using UnityEngine;

public class passarosZumbis : MonoBehaviour {
	
	public GameObject Morte;
	
	public Texture2D[] Texturas = new Texture2D[2];	
	
	public GameObject alvo;
	
	public float[] tempos;
	
	public int pos;
	public float tempoAtual;
	
	public int linha;
	
	public int ferirLeve = 30;
	public int ferirMedio = 45;
	public int ferirGrave = 55;
	
	public int ptGanhos = 50;
	
	public GameObject somMorte;
	public AudioSource somCorriqueiro;
	private bool morto;
	// Use this for initialization
	void Start () {
		
		linha = 2;
		
		Instantiate(Resources.Load("prefabs/alvoZumbi"),transform.position,transform.rotation);
		
		GameObject.Find("Main Camera").GetComponent<estl>().AddAlvo(this.gameObject);
		
		
		// The int Random.Range excludes its maximum, so the first frame is 0 to 2.
		pos = Random.Range(0, 3);
		
		atualizaSprite();
	}
	

	
	public void mortePassaro(){

				// The morto flag makes repeat calls do nothing; Destroy only takes effect after
				// the frame, so the lines below can still read transform.
				if(morto) return;
				morto = true;
				Destroy(this.gameObject);

				if(somMorte){
					
				GameObject somCriado = (GameObject)GameObject.Instantiate(somMorte,transform.position,transform.rotation);
					
				if(!somMorte.GetComponent<AudioSource>().isPlaying){
				somCriado.GetComponent<AudioSource>().Play();
				}
				}
				
				GameObject.Find("Main Camera").GetComponent<mostrarPontos>().mostrarPt(ptGanhos,new Vector3(transform.position.x , transform.position.y , transform.position.z - 5f));

				movCam.pontosFase += ptGanhos;
				
				GameObject morrer = (GameObject)Instantiate(Morte);
				Vector3 morrerPos = transform.position;
					
				morrerPos.z -= 5f;
						
				morrer.transform.position = morrerPos;
				
		}

		
	
	void OnCollisionEnter(Collision colisor){
		
		if(colisor.relativeVelocity.magnitude > ferirGrave){
			
			mortePassaro();
			
		}else if(colisor.relativeVelocity.magnitude > ferirMedio){

			// Lowering the kill threshold makes wounds add up: with 30/45/55, a 50 hit sets
			// ferirGrave to 45, so a later 46 hit kills.
			ferirGrave = ferirMedio;
			
			linha = 0;
			
			atualizaSprite();
		
			if(somMorte && !somMorte.GetComponent<AudioSource>().isPlaying){
				((GameObject)Instantiate(somMorte,transform.position,transform.rotation)).GetComponent<AudioSource>().Play();
				}
			

		}else if(colisor.relativeVelocity.magnitude > ferirLeve){
			
		// After a light hit, any later hit above the light threshold counts as medium.
		ferirMedio = ferirLeve;
		
		linha = 1;
		
		atualizaSprite();
		
		if(somMorte && !somMorte.GetComponent<AudioSource>().isPlaying){
				((GameObject)Instantiate(somMorte,transform.position,transform.rotation)).GetComponent<AudioSource>().Play();
				}
	
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		atualizaSprite();
		
		tempoAtual += Time.deltaTime;
		
		
		// pos runs 0,1,2,3 and then wraps to 0, so tempos needs at least four entries.
		if(tempos[pos] <= tempoAtual){
			
			tempoAtual = 0;
			
			if(pos < 3){
				pos ++;
			}else{
				pos = 0;
			}
		}
		
	}
	
	void atualizaSprite(){
		
		// The sheet is four columns by three rows. Row 2 is the starting row, 1 is used after a
		// light hit and 0 after a medium hit. For example, pos 3 and linha 1 give the offset
		// (0.75, 0.333).
		transform.GetChild(0).renderer.material.mainTextureOffset = new Vector2((0.25f * pos), linha * 0.33333334f);
			
		transform.GetChild(0).renderer.material.mainTextureScale = new Vector2(0.25f, (0.333333f));
			
		
		
	}
	
	
	
}
