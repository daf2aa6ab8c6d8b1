using UnityEngine;

public class movOndaAgua : MonoBehaviour {
	
	
	//variaveis que controlam a animação das ondas em tela
	private int i;
	private float andar;
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	///movimentos da animação
	void LateUpdate(){
		
		//animação das ondas
		if(i == 5)
		{
			i = 0;
			//muda a posição da imagem
			gameObject.renderer.material.mainTextureOffset = new Vector2(andar, 1);
			
			//desloca a textura
			andar -= 0.0045f;
			
		}
		
		i++;
	}
}
