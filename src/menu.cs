/*
 * Level-select menu: on start it gives the player a random ID once, marks unlocked levels with a
 * green LED and their earned stars, and totals the saved points. Each frame it handles one tap or
 * click by raycast to quit, switch page or load a level, eases the camera toward the chosen page,
 * and pulses the colour of LED-tagged objects. It reads the "F0NNLIB", "F0NNLED" and "F0NNPTS"
 * keys that estl writes.
 */
using System;
using UnityEngine;

public class menu : MonoBehaviour {
   public bool abertura = true;
   private DateTime dt;
   public Texture imgAbertura;
   /// <summary>
   /// Static so the timed opening shows only on the first menu load in a session.
   /// </summary>
   public static int contAbertura = 0;
   public static int vert;
   public int liberar = 100;
   private bool loading;
   public GameObject screenLoading;
   public GameObject LedVerde;
   public GameObject sair;
   public GameObject alvo;
   /// <summary>
   /// Static page number, kept across reloads so Start can point the camera at "alvo" plus this
   /// page again.
   /// </summary>
   public static int pag;
   public AudioSource somAbreFase;
   public AudioSource somNavegar;
   public AudioSource somFaseBloq;
   GameObject[] texturas;
   private int m = -1;
   float RG;
   private Vector3 p = new Vector3();

   void Start() {
      //verifica se é o primeiro acesso
      if (PlayerPrefs.GetString("ID", "0") == "0") {
         // Runs only while the stored ID is still the default "0": three numbers from 0 to 89
         // joined by hyphens, such as "12-45-7".
         System.Random r = new System.Random();
         string n = r.Next(0, 90).ToString();
         n += "-" + r.Next(0, 90).ToString() + "-" + r.Next(0, 90).ToString();
         PlayerPrefs.SetString("ID", n);
      }
      //pega o gui do loanind
      screenLoading.GetComponent<GUITexture>().enabled = false;
      // The opening lasts five seconds from this moment; Update compares against it.
      dt = DateTime.Now.AddSeconds(5);

      //aplica insercoes em cada fase
      GameObject[] goAlvos = GameObject.FindGameObjectsWithTag("botao");
      alvo = GameObject.Find("alvo" + pag);

      //coloca os leds verdes
      foreach (GameObject go in GameObject.FindGameObjectsWithTag("botao")) {
         // Names are padded to two digits, so button "5" reads "F005LIB"; levels "1" and "32"
         // always count as unlocked.
         if (PlayerPrefs.GetInt("F0" + go.name.PadLeft(2, '0') + "LIB", 0) == 1 || go.transform.name == "1" || go.transform.name == "32") {
            //coloca led verde
            GameObject ledT = (GameObject)Instantiate(LedVerde);
            foreach (GameObject t in goAlvos) {
               if (t.transform.name == go.transform.name) {
                  ledT.transform.position = go.transform.position;
                  break;
               }
            }

            // This fixed offset sets the LED's final spot beside the button.
            ledT.transform.position = go.transform.position + new Vector3(-0.4f, 0.8f, -0.5f);
            // Children 0 to 2 are the three star sprites: LED 3 leaves all shown, 2 hides child 2,
            // 1 hides children 0 and 2, 0 hides all.
            if (PlayerPrefs.GetInt("F0" + go.name.PadLeft(2, '0') + "LED", 0) == 2) {
               go.transform.GetChild(2).transform.renderer.enabled = false;
            } else if (PlayerPrefs.GetInt("F0" + go.name.PadLeft(2, '0') + "LED", 0) == 1) {
               go.transform.GetChild(0).transform.renderer.enabled = false;
               go.transform.GetChild(2).transform.renderer.enabled = false;

            }
            if (PlayerPrefs.GetInt("F0" + go.name.PadLeft(2, '0') + "LED", 0) == 0) {
               go.transform.GetChild(0).transform.renderer.enabled = false;
               go.transform.GetChild(1).transform.renderer.enabled = false;
               go.transform.GetChild(2).transform.renderer.enabled = false;
            }

         } else {
            // Locked levels show no stars.
            go.transform.GetChild(0).transform.renderer.enabled = false;
            go.transform.GetChild(1).transform.renderer.enabled = false;
            go.transform.GetChild(2).transform.renderer.enabled = false;
         }
      }
      //edita o pontos
      //copia o que está na fase e publica no pontos totais em menu
      texturas = GameObject.FindGameObjectsWithTag("LED");
      int pontoT = 0;
      // Sums the saved points of levels 1 to 56, keys "F001PTS" to "F056PTS"; missing keys count
      // as 0.
      for (int i = 1; i <= 56; i++) {
         //coloca os pontos na tela principal
         pontoT += PlayerPrefs.GetInt("F0" + i.ToString().PadLeft(2, '0') + "PTS", 0);
      }
      GameObject.Find("PontosTotais").GetComponent<TextMesh>().text = pontoT.ToString();

      //inicia o revMob
      gameObject.GetComponent<iniciaPublicidade>().revmob.ShowFullscreen();
   }

   void Update() {
      // After the first opening ends, contAbertura stays above 0 and later loads skip straight
      // past it.
      if (contAbertura == 0) {
         if (abertura && dt < System.DateTime.Now) {
            abertura = false;
            contAbertura++;
         }
      }else{
        abertura = false;
      }
   }

   void LateUpdate() {
      float iDistRaycast = 50;
      // A touch only counts in its Began phase, so one tap acts once.
      if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetKeyDown(KeyCode.Mouse0)) {
         RaycastHit hit = new RaycastHit();
         // Uses the first touch when present, else the mouse position; hits farther than 50 units
         // are ignored.
         Ray ray = Camera.main.ScreenPointToRay(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);
         p = ray.origin + ray.direction * iDistRaycast * 10;
         if (Physics.Raycast(ray, out hit, iDistRaycast)) {
            if (hit.transform.gameObject == sair.gameObject) {
               Application.Quit();
               print("sair");
               return;
            } else if (hit.transform.tag == "controls") {
               alvo = GameObject.Find("alvo" + hit.transform.gameObject.name);
               // Page buttons must have numeric names, as Convert.ToInt16 parses the name.
               pag = Convert.ToInt16(hit.transform.name);
               somNavegar.Play();
               iniciaPublicidade.BannerMenu();
               return;
            } else if (hit.transform.tag == "botao") {
               //é liberado
               if (PlayerPrefs.GetInt("F0" + hit.transform.name.PadLeft(2, '0') + "LIB", 0) == 1 || hit.transform.name == "32" || hit.transform.name == "1") {
                  // Levels at or above liberar, 100 by default, stay blocked even when unlocked;
                  // button "5" loads scene "FASE005".
                  if (Convert.ToInt16(hit.transform.name) < liberar) {
                     //liberado
                     MenuInterFases.iniciaLoading();
                     Application.LoadLevel("FASE0" + hit.transform.name.PadLeft(2, '0'));
                     somAbreFase.Play();
                  } else {
                     somFaseBloq.Play();
                  }
               } else {
                  somFaseBloq.Play();
               }
            }
         }
      }
      if (alvo) {
         // Moves a fraction of 5 times deltaTime of the remaining gap each frame, so the camera
         // slows as it nears the page.
         gameObject.transform.position = Vector3.Slerp(transform.position, alvo.transform.position, 5 * Time.deltaTime);
      }

      //efeito na textura
      Color t = new Color(RG, RG, RG, 1f);
      foreach (GameObject go in texturas) {
         // sharedMaterial changes the material itself, so every object using it pulses together.
         go.renderer.sharedMaterial.color = t;
      }

      // RG swings between about 0.35 and 1 at 0.75 per second; it starts at 0, so the first frame
      // turns m to rising.
      RG += 0.75f * Time.deltaTime * m;
      if (RG <= 0.35f) {
         m = 1;
      }
      if (RG >= 1) {
         m = -1;
      }
      if (Input.GetKeyDown(KeyCode.Escape)) {
         Application.Quit();
      }
   }



}
