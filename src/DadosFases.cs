/*
 * Plain per-level data component with no behaviour: zoom values, tiros array, X/Y bounds, weapon
 * position and LED counts.
 */
using UnityEngine;

public class DadosFases : MonoBehaviour {
	public bool pronta;

	public int zoomMin;
	public int ZoomMax;
	public int ZoomMed;

	public int[] tiros;

	public float Xmin;
	public float Xmax;
	public float Ymin;
	public float Ymax;

	public Vector3 posArma= new Vector3();
	public int Leds3;
	public int Leds2;

}
