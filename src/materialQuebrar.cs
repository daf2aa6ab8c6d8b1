/*
 * Breakable scenery piece: collision speed picks a damage texture, and hard enough hits destroy
 * it, award points and spawn debris and sound.
 */
using UnityEngine;

public class materialQuebrar : MonoBehaviour {
   public AudioSource som;
   public GameObject estilhaco;
   public float Destruicao = 50;
   public float Desgastar = 40;
   public float PequenoDano = 30;
   public Texture[] texturas = new Texture[3];
   public int ptGanhos = 50;
   private bool destruido;

   // Use this for initialization
   void Start() {

   }

   public void destruir() {
      // Guard so several hits in one frame award points only once.
      if (destruido) return;
      destruido = true;
      // Destroy takes effect at the end of the frame, so the lines below still act on this object.
      Destroy(gameObject);
      gameObject.transform.renderer.material.mainTexture = texturas[2];
      GameObject.Find("Main Camera").GetComponent<mostrarPontos>().mostrarPt(ptGanhos, new Vector3(transform.position.x, transform.position.y, transform.position.z - 5));
      // Adds to the level's static score, which estl saves under the level's PTS key.
      movCam.pontosFase += ptGanhos;

      GameObject estilEfeito = (GameObject)Instantiate(estilhaco);
      Vector3 novaPosEstilh = transform.position;
      novaPosEstilh.z -= 5;
      estilEfeito.transform.position = novaPosEstilh;

      //instancia o som
      if (som) {
         Instantiate(som, transform.position, transform.rotation);
      } else {
         print(gameObject.transform.name + " - sem som");
      }
   }


   void OnCollisionEnter(Collision colisor) {
      // Thresholds are checked from highest down and are strict: with defaults, speed 45 gives
      // texturas[2], 35 gives texturas[1], 30 or less nothing; texturas needs three entries.
      if (colisor.relativeVelocity.magnitude > Destruicao) {
         destruir();
      } else if (colisor.relativeVelocity.magnitude > Desgastar) {
         gameObject.transform.renderer.material.mainTexture = texturas[2];
      } else if (colisor.relativeVelocity.magnitude > PequenoDano) {
         gameObject.transform.renderer.material.mainTexture = texturas[1];
      }
   }
}
