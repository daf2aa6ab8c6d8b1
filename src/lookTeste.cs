/*
 * Draws a short-lived beam from the shot origin "posTiro" to a hit point, then scrolls, thins and
 * removes it.
 */
using UnityEngine;

public class lookTeste : MonoBehaviour {
   // posição que o tiro acerta
   Vector3 posBala;
   float x;
   // Use this for initialization
   void Start() {

   }

   // Update is called once per frame
   void Update() {
   }

   void LateUpdate() {
      // Offset grows by 3 per second, scrolling the child's texture along the beam.
      x += Time.deltaTime * 3f;
      transform.GetChild(0).renderer.material.mainTextureOffset = new Vector2(x, 0);

      transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - Time.deltaTime * 18, transform.localScale.z);
      transform.GetChild(0).renderer.material.mainTextureScale = new Vector2(transform.GetChild(0).renderer.material.mainTextureScale.x + Time.deltaTime * 8, 1);

      // From the y scale of 10 set in inicia, losing 18 per second, the beam lasts about 0.44 s.
      if (transform.localScale.y < 2) {
         Destroy(gameObject);
      }
   }

   public void inicia(Vector3 pB) {
      // The z scale becomes the length: for a hit 40 units away, scale z is 40, the centre sits 20
      // units out and the texture tiles 5 times.
      transform.localScale = new Vector3(10, 10, Vector3.Distance(GameObject.Find("posTiro").transform.position, pB));
      float h = Vector3.Distance(pB, GameObject.Find("posTiro").transform.position);
      transform.position = (pB - GameObject.Find("posTiro").transform.position) / 2 + GameObject.Find("posTiro").transform.position;
      transform.GetChild(0).renderer.material.mainTextureScale = new Vector2(h / 8, 1);
      transform.LookAt(pB);
   }
}
