/*
 * Stretches a waterfall down to whatever a ray from ptIni toward ptFim hits, and scrolls its
 * child's texture. While the ray hits encher and reservatorioAux is below height 23.8, it moves
 * the reservoir and zumbi a little. Every collider inside the trigger gets a ConstantForce pushing
 * it down and left, removed again on exit.
 */
using UnityEngine;

public class cachoeira : MonoBehaviour {
	public GameObject ptIni, ptFim, encher, zumbi;
	private int i;
	private float andar;

	void Start () {
	}
	
	void Update () {
	
	}
	void LateUpdate () {
		
		// The work runs on every fifth frame only, so each deltaTime-based move covers one frame's
		// worth out of five.
		i++;
		if (i == 5){
			

			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ptIni.transform.position, ptFim.transform.position-ptIni.transform.position, out hit, 100))

			
			{
				Debug.DrawLine(ptIni.transform.position, ptFim.transform.position, Color.red);
				// A hit 10 units away gives a height scale of 9 and centres the fall 5 units below
				// ptIni.
				gameObject.transform.localScale = new Vector3(1.5f ,hit.distance-1,4f);
				gameObject.transform.position = new Vector3(gameObject.transform.position.x ,ptIni.transform.position.y-(hit.distance/2)  ,gameObject.transform.position.z);

				if (hit.transform.gameObject == encher){
					if (GameObject.Find("reservatorioAux").transform.position.y<23.8f){
						GameObject.Find("reservatorioAux").transform.Translate (0,0,-10*Time.deltaTime);	
						if (zumbi)
						zumbi.transform.Translate (0,10*Time.deltaTime,0);	


					}

				}
			}
			else{
				
				Debug.DrawLine(ptIni.transform.position, ptFim.transform.position, Color.green);
			}
			i=0;

			float escala = gameObject.transform.GetChild(0).transform.lossyScale.z/0.09784003f;
			gameObject.transform.GetChild(0).renderer.material.mainTextureOffset = new Vector2(1f ,andar);
			gameObject.transform.GetChild(0).renderer.material.mainTextureScale = new Vector2(1f ,escala);
			andar -=0.13f;
		}
	}
	void OnTriggerEnter(Collider col){
		print("força adicionada");
		col.gameObject.AddComponent<ConstantForce>();
		col.gameObject.GetComponent<ConstantForce>().force = new Vector3(-8,-15,0);

	}
	void OnTriggerExit(Collider col){
		print("força Removida");
		if (col.gameObject.GetComponent<ConstantForce>())
			Destroy (col.gameObject.GetComponent<ConstantForce>());
	}

}
