/*
 * iniciaLoading spawns the TelaLoading prefab from Resources; finalizaLoading does nothing and
 * Loading is unused here.
 */
using UnityEngine;

public class LoadGame : MonoBehaviour {
	public static bool Loading=false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	public static void iniciaLoading(){
		Instantiate(Resources.Load ("prefabs/TelaLoading"));
	}


	public static void finalizaLoading(){
	}
}
