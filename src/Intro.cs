/*
 * Animates a sprite sheet on this object's material. It slides in from 50 units to the left while
 * cycling an entrance strip, then switches to a 4-row, 5-column sheet, sets liberado and loops
 * idle frames. feliz and bravo show other rows, but only after arrival.
 */
using UnityEngine;

public class Intro : MonoBehaviour {

	Vector3 pos;
	public float tamanhoY;
	public float tamanhoX;
	float ptX;
	float ptY;
	public Texture TCtextura;
	float time;
	public int colunas=1;
	public int linhas=1;
	/// <summary>
	/// Static so any script can check arrival without a reference; Start clears it on each scene
	/// load.
	/// </summary>
	public static bool liberado=false;
	int TClinha=4;
	int TCcoluna=5;
	bool abertura=true;

	public bool lib;
	// Use this for initialization
	void Start () {
		pos= transform.position;
		transform.position= new Vector3(transform.position.x-50, transform.position.y, transform.position.z);
		tamanhoY= 1f/linhas;
		tamanhoX= 1f/colunas;
		ptX=tamanhoX;
		ptY=tamanhoY;
		liberado=false;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void LateUpdate () {
		lib= liberado;
		if(abertura){
			// At 10 units per second, the 50-unit offset takes 5 seconds.
			transform.position= Vector3.MoveTowards(transform.position,pos,10*Time.deltaTime);
			transform.renderer.material.mainTextureOffset= new Vector2(ptX, 0);
			transform.renderer.material.mainTextureScale= new Vector2(tamanhoX,tamanhoY);
			if(pos != transform.position)
			{
				if(time>= 0.07f){
					ptX+=tamanhoX;
					time=0f;
					if(ptX>1f){
						ptX=0;
					}
				}else{
					time+=Time.deltaTime;
				}
			}else{
				transform.renderer.material.mainTexture= TCtextura;
				linhas=TClinha;
				colunas=TCcoluna;
				liberado= true;
				tamanhoY= 1f/linhas;
				tamanhoX= 1f/colunas;
				ptX=0;
				// Rows are 0.25 high, so offset 0.5 selects the idle row.
				ptY= tamanhoY *2;
				time= 0;
				abertura= false;
				transform.renderer.material.mainTextureOffset= new Vector2(0,0);
				transform.renderer.material.mainTextureScale= new Vector2(tamanhoX,tamanhoY);
			}
		}else{
			if(time>= 0.25f){
				ptX+=tamanhoX;
				time=0f;
				if(ptX>=1f){
					ptX=0;
					// Integer Range excludes 5, so about one column wrap in five shows the
					// alternate row at 0.75.
					if(Random.Range(0,5) == 3){
						ptY= tamanhoY *3;
					}else{
						ptY= tamanhoY *2;
					}
				}
				transform.renderer.material.mainTextureOffset= new Vector2(ptX, ptY);
				transform.renderer.material.mainTextureScale= new Vector2(tamanhoX,tamanhoY);
			}else{
				time+=Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Row 0 with time reset is shown for a full 0.25 s and stays until the column wraps and an
	/// idle row is chosen again.
	/// </summary>
	public void feliz(){
		if(pos == transform.position){
			ptY=0;
			time= 0;
			transform.renderer.material.mainTextureOffset= new Vector2(ptX, ptY);
			transform.renderer.material.mainTextureScale= new Vector2(tamanhoX,tamanhoY);
		}
	}
	public void bravo(){
		if(pos == transform.position){
			ptY= tamanhoY;
			time =0;
			transform.renderer.material.mainTextureOffset= new Vector2(ptX, ptY);
			transform.renderer.material.mainTextureScale= new Vector2(tamanhoX,tamanhoY);
		}
	}
}
