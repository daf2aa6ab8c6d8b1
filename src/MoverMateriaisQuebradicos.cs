/*
 * Slides the object at Xtrans, Ytrans and Ztrans units per second in local space, and resets it to
 * posInicio once it drops below posFim's height.
 */
using UnityEngine;

public class MoverMateriaisQuebradicos : MonoBehaviour {
	
	public int Xtrans, Ytrans, Ztrans;
	public Vector3 posInicio;
	public Vector3 posFim;
	void Update()
	{
		if (transform.position.y < posFim.y)
		{
			transform.position = posInicio;
		}
		else
		{
			transform.Translate(Time.deltaTime*Xtrans, Time.deltaTime*Ytrans, Time.deltaTime*Ztrans);
		}
	}
}
