using UnityEngine;

public class freioRodas : MonoBehaviour {

   // Use this for initialization
   void Start() {
      transform.GetComponent<WheelCollider>().brakeTorque = 3f;
   }

   // Update is called once per frame
   void Update() {

   }
}
