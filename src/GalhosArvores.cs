/*
 * When something hits this branch, it spawns leaf particles and plays a branch sound. Impact speed
 * sets the burst size and the volume, and a credit counter spaces out repeated bursts.
 */
using UnityEngine;

public class GalhosArvores : MonoBehaviour {
	public GameObject folhas;
	GameObject som;
	int qtdnivel1=2;
	int qtdnivel2=3;
	int qtdnivel3=4;
	int nivel1= 43;
	int nivel2= 30;
	int nivel3= 45;
	/// <summary>
	/// Cooldown credit. It starts at 12, so the first hit emits, and each emitting hit drops it to
	/// -10, -5 or -3. Later hits add 4 until it exceeds 10: from -3, four silent hits give 1, 5, 9,
	/// 13, and the fifth hit emits.
	/// </summary>
	int credito=12;
	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter(Collision colisor){
		if(credito >10){
			if(!colisor.gameObject.GetComponent<GalhosArvores>()){
				
				// Speeds over nivel3 (45) give the largest burst (4), credit -10 and volume 0.7; over
				// nivel2 (30), 3 particles; slower ones take the last branch with 2 particles.
				if(nivel3 < colisor.relativeVelocity.magnitude){
					// Emission counts are written on folhas itself before cloning, so the clone
					// takes these counts.
					folhas.GetComponent<ParticleEmitter>().minEmission= qtdnivel3;
					folhas.GetComponent<ParticleEmitter>().maxEmission= qtdnivel3;
					Instantiate(folhas, gameObject.transform.position + new Vector3(0,0,-20), gameObject.transform.rotation);
					credito=-10;
					executaSom (0.7f);
				}else if(nivel2 < colisor.relativeVelocity.magnitude){
					folhas.GetComponent<ParticleEmitter>().minEmission= qtdnivel2;
					folhas.GetComponent<ParticleEmitter>().maxEmission= qtdnivel2;
					Instantiate(folhas, gameObject.transform.position + new Vector3(0,0,-20), gameObject.transform.rotation);
					credito=-5;
					executaSom (0.4f);
				}else{
					folhas.GetComponent<ParticleEmitter>().minEmission= qtdnivel1;
					folhas.GetComponent<ParticleEmitter>().maxEmission= qtdnivel1;
					Instantiate(folhas, gameObject.transform.position + new Vector3(0,0,-20), gameObject.transform.rotation);
					credito=-3;
					executaSom (0.25f);
				}
			}else{
				// Branch-on-branch contact always gives the smallest burst at volume 0.1 and
				// leaves the credit unchanged.
				folhas.GetComponent<ParticleEmitter>().minEmission= qtdnivel1;
				folhas.GetComponent<ParticleEmitter>().maxEmission= qtdnivel1;
				Instantiate(folhas, gameObject.transform.position + new Vector3(0,0,-20), gameObject.transform.rotation);
				executaSom(0.1f);
			}
		}else{
			credito+=4;
		}
	}

	/// <summary>
	/// Creates the shared sound object on first use. It only plays when idle, so a new hit never
	/// restarts a playing sound or changes its volume mid-play.
	/// </summary>
	void executaSom(float vol){
		if(!som){
			som=(GameObject) Instantiate(Resources.Load("sons/somGalho"));
		}
		if(!som.GetComponent<AudioSource>().isPlaying){
			som.GetComponent<AudioSource>().volume= vol;
			som.GetComponent<AudioSource>().Play();
		}
	}
}
