using UnityEngine;

public class publicidadeFullScrren : MonoBehaviour {
	
	//mostra a publicidade em tela cheia pela sessao do revmob
	public void StartFull(){
		iniciaPublicidade.sessao.ShowFullscreen();
	}
}
