/*
 * Static table of 60 DadosFases slots shared across scenes; every slot starts null.
 */
using UnityEngine;

public class BDInfo : MonoBehaviour {
	public static DadosFases[] dados = new DadosFases[60];
}
