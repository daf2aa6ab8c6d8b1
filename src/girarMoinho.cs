/*
 * Keeps a windmill rigidbody turning about its z axis: one strong push at start, then small
 * torques each frame while its spin is low.
 */
using UnityEngine;

public class girarMoinho : MonoBehaviour {
   public float intensidade = 1f;
   bool start = true;
   // use this for initialization
   void Start() {
      transform.rigidbody.AddTorque(0, 0, -30000f * Time.deltaTime);
   }

   // update is called once per frame
   void Update() {
      if (transform.rigidbody.angularVelocity.magnitude < 5 && start) {
         // Stronger push runs only until the spin first drops under 2, which clears start; after
         // that only the weaker push at 380 holds it.
         transform.rigidbody.AddTorque(0, 0, -50f * Time.deltaTime * intensidade);
      }
      if (transform.rigidbody.angularVelocity.magnitude < 2) {
         start = false;
         transform.rigidbody.AddTorque(0, 0, -8f * Time.deltaTime * intensidade);
      }
   }
}
