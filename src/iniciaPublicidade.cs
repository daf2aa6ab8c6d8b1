using UnityEngine;

public class iniciaPublicidade : MonoBehaviour {
	//id do aplicativo no revmob
	public string idApp = "app";
	
	//sessao do revmob, aberta no menu e usada por todas as cenas
	public static RevMob sessao;
	public RevMob revmob;
	
	void Awake () {
		if(sessao == null){
			sessao = RevMob.Start(idApp);
		}
		revmob = sessao;
	}
	
	public static void BannerMenu(){
		sessao.CreateBanner("menu").Show();
	}
	
	public static void BannerFase(){
		sessao.CreateBanner("fase").Show();
	}
}
