/*
 * Drives the elevator from this trigger. While colliders stay inside, it moves the elevator, turns
 * the gear and scrolls the rope texture. Entering switches the red arrow particles on and the
 * green ones off, and leaving reverses that.
 */
using UnityEngine;

public class ElevadorFase51 : MonoBehaviour {
	public GameObject elevador;
	public GameObject setaRed;
	public GameObject setaGreen;
	public GameObject Engrenagem;
	public GameObject corda;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Runs every physics step for each collider inside, so two colliders move the elevator twice
	/// per step.
	/// </summary>
	void OnTriggerStay(Collider col){
		// 3 units per second along local X; the gear turns 50 degrees per second.
		elevador.transform.Translate(Time.deltaTime *3,0,0);
		Engrenagem.transform.Rotate(0,Time.deltaTime*50,0);
		// X offset stays fixed at 1.0 while Y grows by 0.3 per second, so the rope scrolls along
		// one axis only.
		corda.renderer.material.mainTextureOffset= new Vector2(1.0f, corda.renderer.material.mainTextureOffset.y +Time.deltaTime*0.3f);
	}

	void OnTriggerEnter(Collider col){
		setaRed.GetComponent<ParticleEmitter> ().emit = true;
		setaGreen.GetComponent<ParticleEmitter>().emit= false;
	}
	void OnTriggerExit(Collider col){
		setaRed.GetComponent<ParticleEmitter>().emit= false;
		setaGreen.GetComponent<ParticleEmitter>().emit= true;
	}
}
