/*
 * End screen laid out on a 16x11 grid of the screen. A transparent full-size button opens the
 * store page, and a menu button in the top-left corner loads the menu scene.
 */
using UnityEngine;

public class FimJogo1 : MonoBehaviour {
	public Texture sair;
	GUIStyle st= new GUIStyle();
	// Use this for initialization
	void Start () {
		sair= (Texture)Resources.Load("menu");
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI(){
		// Integer division sets the origin: on a 1000 px wide screen the x is 1000/16*3 = 62*3 =
		// 186.
		if(GUI.Button(new Rect(Screen.width/16*3,Screen.height/11*3,Screen.width,Screen.height),string.Empty,st)){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.selviro.birdsZumbis");
		}
		if(GUI.Button(new Rect(0,0, Screen.width/16*2, Screen.height/11*2), sair,st))
			Application.LoadLevel("menu");
	}
}
