/*
 * A waypoint sensor like sensor, but paired with rotationM4. Its light swings between 0.1 and 7.9
 * at a steady 50 units per second. Entering the trigger hands the next index to the object's
 * rotationM4 and lights the next numbered waypoint.
 */
using System;
using UnityEngine;

public class sensorM4 : MonoBehaviour {
	
	public int i;
		public bool piscar;
		private Light luz;
		public bool ultimo;
		public bool unico;
		private float incremento = 50;
		
		// Use this for initialization
		void Start () {
			luz=gameObject.GetComponent<Light>();
		}

	// Update is called once per frame
	void Update () {
			if(piscar){
				luz.intensity+=incremento*Time.deltaTime;
				
				if(luz.intensity<0.1f)
				{ 
					// Only the sign flips here, so the blink rate never slows.
					incremento *=-1;
				}
				if (luz.intensity > 7.9f)
				{  
					incremento*=-1;
				}
			}
		}
		void OnTriggerEnter(Collider col)
		{
			/*- somente os próprios sensores irão acionar os pontos instanciados de outro trajeto -*/
			if((col.gameObject.transform.parent)==gameObject.transform.parent){				
				/*---------- acionando o script de rotação do próximo ponto -------------*/
				if(!ultimo)
				{	
					// For a waypoint named 1, i becomes 2, which rotationM4 uses to aim at
					// alvos[2].
					col.gameObject.GetComponent<rotationM4>().i=(Convert.ToInt16(gameObject.name)+1);										 
					GameObject.Find((Convert.ToInt16(gameObject.name)+1).ToString()).GetComponent<Light>().color = new Color(.78f,.058f,.086f,1);
					GameObject.Find((Convert.ToInt16(gameObject.name)+1).ToString()).transform.GetChild(0).renderer.material.color = new Color(.78f,.058f,.086f,1);
					GameObject.Find((Convert.ToInt16(gameObject.name)+1).ToString()).GetComponent<sensorM4>().piscar=true;	
					Destroy(gameObject);
				}else 
				{
					/*------ destrói as referências -------*/
					Destroy(gameObject);				
					/*------ ativa a animação final --------*/
					if(col.gameObject.GetComponent<rotation>())
						col.gameObject.GetComponent<rotation>().PersegPtsIndi();
				}
			}
		}//--- fim do OnTriggerEnter
}//--- fim da classe
