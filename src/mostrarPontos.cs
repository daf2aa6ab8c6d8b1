/*
 * Shows a floating score label at a point by spawning the prefab matching a point value. Start
 * loads each prefab from Resources by its value, replacing any assigned in the inspector, so
 * mostrarPt needs Start to have run first. Callers such as materialQuebrar pass their reward, for
 * example 50, and a world position.
 */
using UnityEngine;

public class mostrarPontos : MonoBehaviour {
   public GameObject pt25;
   public GameObject pt100;
   public GameObject pt200;
   public GameObject pt50;
   public GameObject pt250;
   public GameObject pt500;
   public GameObject pt10;
   public GameObject pt40;
   public GameObject pt80;
   public GameObject pt2500;
   public GameObject pt4000;
   public GameObject pt5000;

   // Use this for initialization
   void Start() {
      // Paths follow "prefabs/pontos/" plus the value and "pt".
      pt10 = (GameObject)Resources.Load("prefabs/pontos/10pt");
      pt25 = (GameObject)Resources.Load("prefabs/pontos/25pt");
      pt40 = (GameObject)Resources.Load("prefabs/pontos/40pt");
      pt50 = (GameObject)Resources.Load("prefabs/pontos/50pt");
      pt100 = (GameObject)Resources.Load("prefabs/pontos/100pt");
      pt200 = (GameObject)Resources.Load("prefabs/pontos/200pt");
      pt250 = (GameObject)Resources.Load("prefabs/pontos/250pt");
      pt500 = (GameObject)Resources.Load("prefabs/pontos/500pt");
      pt2500 = (GameObject)Resources.Load("prefabs/pontos/2500pt");
      pt4000 = (GameObject)Resources.Load("prefabs/pontos/4000pt");
      pt5000 = (GameObject)Resources.Load("prefabs/pontos/5000pt");
      pt80 = (GameObject)Resources.Load("prefabs/pontos/80pt");
   }

   public void mostrarPt(int pts, Vector3 pos) {
      // Only exact values 10, 25, 40, 50, 80, 100, 200, 250, 500, 2500, 4000 and 5000 spawn a
      // label; any other amount, including 0 or a negative, shows nothing and no error. For
      // example, a reward of 30 produces no label, though it may still be added to the score.
      switch (pts) {
         case 10:
            GameObject p10 = (GameObject)Instantiate(pt10);
            // The label keeps its prefab rotation; only the position is set.
            p10.transform.position = pos;
            break;
         case 25:
            GameObject p25 = (GameObject)Instantiate(pt25);
            p25.transform.position = pos;
            break;
         case 100:
            GameObject p100 = (GameObject)Instantiate(pt100);
            p100.transform.position = pos;
            break;
         case 200:
            GameObject p200 = (GameObject)Instantiate(pt200);
            p200.transform.position = pos;
            break;
         case 50:
            GameObject p50 = (GameObject)Instantiate(pt50);
            p50.transform.position = pos;
            break;
         case 250:
            GameObject p250 = (GameObject)Instantiate(pt250);
            p250.transform.position = pos;
            break;
         case 500:
            GameObject p500 = (GameObject)Instantiate(pt500);
            p500.transform.position = pos;
            break;
         case 2500:
            GameObject p2500 = (GameObject)Instantiate(pt2500);
            p2500.transform.position = pos;
            break;
         case 4000:
            GameObject p4000 = (GameObject)Instantiate(pt4000);
            p4000.transform.position = pos;
            break;
         case 5000:
            GameObject p5000 = (GameObject)Instantiate(pt5000);
            p5000.transform.position = pos;
            break;
         case 40:
            GameObject p40 = (GameObject)Instantiate(pt40);
            p40.transform.position = pos;
            break;
         case 80:
            GameObject p80 = (GameObject)Instantiate(pt80);
            p80.transform.position = pos;
            break;
      }
   }
}
