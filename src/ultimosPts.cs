/*
 * Holds inspector-set data only: five waypoint positions, an ativo flag and three extra positions,
 * pt5_1 to pt5_3. Its Start and Update are empty, so these values matter only to components that
 * read them.
 */
using UnityEngine;

public class ultimosPts : MonoBehaviour {
	/*------------ WAYPOINTS São pontos vazios para marcar os pontos de trajetória ------*/
	/*-------- pontos iniciais são os  próprios sensores acendendo por consequência----*/
	/*-------3 ultimos pontos ---------------*/
	public	Vector3		pt1;
	public	Vector3		pt2;
	public	Vector3		pt3;
	public	Vector3		pt4;
	public	Vector3		pt5;
	public	bool		ativo;
	/*--------- as referências dos 3 ultimos para controle nativo do míssel-------*/
	public	Vector3		pt5_1;
	public	Vector3		pt5_2;
	public	Vector3		pt5_3;
	
	/*---------------------------------------*/
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
