/*
 * Destroys its object once all three missile references are destroyed or unset.
 */
using UnityEngine;

public class MisselTriploFim : MonoBehaviour {
	public GameObject missel1;
	public GameObject missel2;
	public GameObject missel3;

	void LateUpdate () {
		if(!missel1 && !missel2 && !missel3){
			Destroy(gameObject);
			}
	}
}
