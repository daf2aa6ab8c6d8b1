/*
 * Removes this component on the first physics step where the object no longer has a FixedJoint.
 */
using UnityEngine;

public class FixJoint : MonoBehaviour {
	void FixedUpdate () {
		if (!GetComponent<FixedJoint>())
			Destroy(this);
	}
}
