using UnityEngine;

public class movPontos : MonoBehaviour {
	/// <summary>
	/// Esse codigo controla a animação dos pontos que ficam no Teto
	/// </summary>



	
	//posY limite para onde o ponto vai andar
	private float posY;
	
	// Use this for initialization
	void Start () {
		
		gameObject.transform.parent = GameObject.Find("crescerPt").transform;
		
		
		posY  = transform.position.y + 3;
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		transform.Translate(0, 0, -5f * Time.deltaTime);
		
		//caso passe de determinado eixo para ...(certa quantidade de tela)
		//se autodestroi
		if(transform.position.y > posY){
			Destroy(gameObject);
		}
		
	}
}
