/*
 * Between-levels overlay. Start freezes time, reads this level's stored LED count and loads the
 * loading pictures. OnGUI draws the background, the buttons and the LED icons. Every button path
 * restores Time.timeScale to 1 and removes this component.
 */
using UnityEngine;

public class MenuInterFases : MonoBehaviour {
	/// <summary>
	/// True shows the next button and plays the rock sound; false plays the fail sound and starts a
	/// full-screen ad.
	/// </summary>
	public static bool proximo=false;
	public int qtdLeds;
	GUIStyle st = new GUIStyle();
	public static bool MenuInterFasesAtivo=false;
	public static bool pause=false;
	float timePublicidade;
	
	/// <summary>
	/// Static so the static iniciaLoading can use it; it is filled only in Start, so a menu must
	/// have started before iniciaLoading runs.
	/// </summary>
	static Texture[] text = new Texture[3];
	
	void Start () {
		Time.timeScale=0;
		// The key is F0, the level index padded to two digits, then LED: level 7 gives F007LED. A
		// missing key reads as 0.
		qtdLeds= PlayerPrefs.GetInt("F0"+ Application.loadedLevel.ToString().PadLeft(2,'0')+"LED");
		MenuInterFasesAtivo=true;

		text[0]= (Texture)Resources.Load("loading1");
		text[1]= (Texture)Resources.Load("loading2") ;
		text[2]= (Texture)Resources.Load("loading3");
		if(proximo){
			Instantiate(Resources.Load("sons/RockMenu"),transform.position,transform.rotation);
		}else{
			Instantiate(Resources.Load("sons/NaoPassaFase"),transform.position,transform.rotation);
			gameObject.AddComponent<publicidadeFullScrren>();
			gameObject.GetComponent<publicidadeFullScrren>().StartFull();
		}
		iniciaPublicidade.BannerMenu ();
	}

	void LateUpdate(){
		if(Input.GetKeyDown(KeyCode.Escape)){
				Time.timeScale= 1;
				MenuInterFasesAtivo=false;
				pause=false;
				Destroy(this);
				Destroy(GameObject.Find("NaoPassaFase(Clone)"));
		}else if(timePublicidade >= 5){
			try{
				Destroy(gameObject.GetComponent<publicidadeFullScrren>());
			}catch{
			}
			gameObject.AddComponent<publicidadeFullScrren>();
			gameObject.GetComponent<publicidadeFullScrren>().StartFull();
			timePublicidade=0;
		}else{
			timePublicidade+=Time.unscaledDeltaTime;
		}
	}
	
	void OnGUI(){
		// Drawn 5 px past every edge so no border shows.
		GUI.DrawTexture (new Rect(-5,-5,Screen.width+10, Screen.height+10),(Texture)Resources.Load("menuInterFases"));
			// Each button is 2x2 cells of a 16x11 grid, drawn with a plain style so only its
			// texture shows.
			if(pause && GUI.Button(new Rect(Screen.width/16*4,Screen.height/11*4,Screen.width/16*2, Screen.height/11*2),(Texture)Resources.Load("menuResumeFase"),st)){
				Time.timeScale=1;
				MenuInterFasesAtivo=false;
				pause=false;
				Destroy(this);
				Destroy(GameObject.Find("NaoPassaFase(Clone)"));
			}
			if(proximo && GUI.Button(new Rect(Screen.width/16*10,Screen.height/11*4,Screen.width/16*2, Screen.height/11*2),(Texture)Resources.Load("menuProximaFase"),st)){
			MenuInterFasesAtivo=true;
				iniciaLoading();
			// For example, numFase 9 gives FASE010.
			Application.LoadLevel("FASE0"+(movCam.numFase()+1).ToString().PadLeft(2,'0'));
				Time.timeScale=1;
				proximo=false;
				Destroy(this);
			}
			if (GUI.Button(new Rect(Screen.width/16*6,Screen.height/11*8,Screen.width/16*2, Screen.height/11*2),(Texture)Resources.Load("menu"),st)){
				iniciaLoading();
				MenuInterFasesAtivo=true;
					Application.LoadLevel("menu");
				Time.timeScale=1;
				Destroy(this);
			}
			if (GUI.Button(new Rect(Screen.width/16*8,Screen.height/11*8,Screen.width/16*2, Screen.height/11*2),(Texture)Resources.Load("reiniciar"),st)){
				iniciaLoading();
				MenuInterFasesAtivo=true;
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale=1;
				Destroy(this);
			}
		int coluna= Screen.width /8*3;
		if(!pause){
			// The LEDs use buttons only for their image. A count of 1 shows one LED at 6.5 cells,
			// 2 adds 7.5, and 3 adds 7.5 and 8.5.
			if(qtdLeds >= 1){ 
				GUI.Button(new Rect(Screen.width/16*6.5f,Screen.height/11*5,Screen.width/16, Screen.height/10),(Texture)Resources.Load("LedRed"),st);		
			}if(qtdLeds == 3){
				GUI.Button(new Rect(Screen.width/16*7.5f,Screen.height/11*5,Screen.width/16, Screen.height/10),(Texture)Resources.Load("LedRed"),st);		
				GUI.Button(new Rect(Screen.width/16*8.5f,Screen.height/11*5,Screen.width/16, Screen.height/10),(Texture)Resources.Load("LedRed"),st);		
			}else if (qtdLeds ==2){
				GUI.Button(new Rect(Screen.width/16*7.5f,Screen.height/11*5,Screen.width/16, Screen.height/10),(Texture)Resources.Load("LedRed"),st);		
			}
		}

		if(Input.GetKeyDown(KeyCode.Escape)){
			
			Application.LoadLevel("menu");
		}
	}

	public static void iniciaLoading(){
		GameObject tela=(GameObject) Instantiate(Resources.Load ("prefabs/TelaLoading"));

		// The loaded level index picks the picture: below 20 the first, 20 to 39 the second, 40
		// and up the third. The inset centres it to fill the screen.
		if(Application.loadedLevel < 20){
			tela.GetComponent<GUITexture>().texture= text[0];
			tela.GetComponent<GUITexture>().pixelInset= new Rect(-Screen.width/2,-Screen.height/2, Screen.width,Screen.height);
		}else if(Application.loadedLevel < 40){
			tela.GetComponent<GUITexture>().texture= text[1];
			tela.GetComponent<GUITexture>().pixelInset= new Rect(-Screen.width/2,-Screen.height/2, Screen.width,Screen.height);
		}else{
			tela.GetComponent<GUITexture>().texture= text[2];
			tela.GetComponent<GUITexture>().pixelInset= new Rect(-Screen.width/2,-Screen.height/2, Screen.width,Screen.height);
		}
	}
}
