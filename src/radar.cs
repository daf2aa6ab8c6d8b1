/*
 * Dims and restores the color of every object tagged PLANO_1 while a radarNoturno effect plays at
 * posTiro, then removes both; with no tagged object it removes itself at Start.
 */
using UnityEngine;

public class radar : MonoBehaviour {	
	GameObject[]  texturas;
	float RG=1.4f;
	int m=-1;
	GameObject animRadar;
	bool menor=false;
	GameObject aninClone;
	void Start () {
		texturas=GameObject.FindGameObjectsWithTag("PLANO_1");
		if (texturas.GetLength(0)==0){
			Destroy(this);
			return;
		}
		animRadar=(GameObject) Resources.Load("prefabs/radarNoturno");
		aninClone=(GameObject)Instantiate(animRadar,GameObject.Find("posTiro").transform.position,GameObject.Find("posTiro").transform.rotation);
	}

	void Update () {
		
	}
	void LateUpdate(){
		Color corr=new Color(RG,1,RG,1);		
		texturas=GameObject.FindGameObjectsWithTag("PLANO_1");
		foreach (GameObject esp in texturas){
			esp.renderer.sharedMaterial.color=corr;
		}
		// RG falls 0.75 per second from 1.4 to -1 in 3.2 seconds, then rises; emission stops at
		// 0.15, and cleanup runs above 1.1.
		RG+=0.75f*Time.deltaTime*m;
		if (RG<=-1){
			m=1;
			menor=true;
		}
		if(RG>=0.15f && menor){
			aninClone.gameObject.GetComponent<ParticleEmitter>().emit=false;
		}
		if(RG>1.1f && menor){
			Destroy(aninClone);
			Destroy(this);
		}
	}
}
