/*
 * Static enviaEmail_Admin returns true for any arguments, and conectBD takes a command string
 * without acting on it.
 */
using UnityEngine;

public class connectBD : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public static bool enviaEmail_Admin(string dest, string titulo, string corpo){
		try {
			
			return true;
		}catch {
			print("Erro ao enviar email");
			return false;
		}
	}
	
public void conectBD(string comando) {
	 
	} 
}
