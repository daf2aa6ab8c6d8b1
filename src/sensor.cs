/*
 * Marks one numbered waypoint on a missile path and blinks its light while lit. When a sibling
 * under the same parent enters its trigger, it passes that object's rotation index on, lights the
 * next waypoint and removes itself. The last waypoint instead removes the active-target marker and
 * calls PersegPtsIndi.
 */
using System;
using UnityEngine;

public class sensor : MonoBehaviour {
    public bool piscar;
    private Light luz;
    public bool ultimo;
    public bool unico;
    public int i =1;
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
				// Each bounce reverses and halves the step: 50 becomes -25, then 12.5, then -6.25,
				// so the blinking slows every time.
				incremento *=-.5f;
			}
			if (luz.intensity > 3)
			{  
				incremento*=-.5f;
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
				// Waypoints are named by integers. A sensor named 2 hands i = 3 to the entering
				// object and lights the object named 3, and a name that isn't a valid Int16 throws
				// here.
				col.gameObject.GetComponent<rotation>().i=(Convert.ToInt16(gameObject.name)+1);										 
				GameObject.Find((Convert.ToInt16(gameObject.name)+1).ToString()).GetComponent<Light>().color = new Color(.78f,.058f,.086f,1);
				GameObject.Find((Convert.ToInt16(gameObject.name)+1).ToString()).transform.GetChild(1).renderer.material.color = new Color(.78f,.058f,.086f,1);
				GameObject.Find((Convert.ToInt16(gameObject.name)+1).ToString()).GetComponent<sensor>().piscar=true;	
				
				/*--------- a seta que é filha data a scala inversamente proporcional a escala do pai ----------*/
				GameObject.Find((Convert.ToInt16(gameObject.name)+1).ToString()).transform.GetChild(1).transform.localScale*=.7f;
				/*--------- ativação do míssel dona + 1 para entrar na próxima trajetória ------------*/	
				GameObject.Find("misselAlvoAtivo").transform.position= GameObject.Find((Convert.ToInt16(gameObject.name)+1).ToString()).transform.position;
				/*--------- destruindo esse objeto e o míssel ---------*/
				Destroy(GameObject.Find("misselAlvoStandyBy"+Convert.ToInt16(gameObject.name)).gameObject);
				Destroy(gameObject);
			}else 
			{
				/*------ destrói as referências -------*/
				Destroy(gameObject);				
				Destroy(GameObject.Find("misselAlvoAtivo").gameObject);
				/*------ ativa a animação final --------*/
				if(col.gameObject.GetComponent<rotation>())
					col.gameObject.GetComponent<rotation>().PersegPtsIndi();
			}
		}
	}//--- fim do OnTriggerEnter
}//--- fim da classe
