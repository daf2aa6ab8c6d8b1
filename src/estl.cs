using System.Collections;
using System.Text;
using UnityEngine;

public class estl : MonoBehaviour {
   private GameObject projAtual;
   public GameObject bala;
   public GameObject balaMetal;
   public GameObject Pedra;
   public GameObject missel;
   public GameObject misselTriplo;
   public int tpAlvo;
   private GameObject ultimaPoeira;
   private float poeiraDist;
   private int poeiraCont;
   public Texture2D txMenu;
   public Texture2D reiniciar;
   public int[] tiros = new int[3];
   public bool menuAtivo = true;
   private bool procAlvo;
   public bool atirou;
   private float potencia;
   public int contTiro = -1;
   private bool tiro = true;
   public int leds3 = 1;
   public int leds2 = 2;
   public GameObject[] alvos = new GameObject[9];
   public AudioClip somFundo = new AudioClip();
   private float pos = -20f;
   private float posMax = -75f;
   private bool excEncontrada;
   public ArrayList Exc = new ArrayList();
   private Vector3 p = new Vector3();
   private Texture[] imagesTiro = new Texture[4];
   private Vector2 vect1;
   private float tempFimFase;

   void Start() {
      tiro = true;
      procAlvo = false;
      MenuInterFases.MenuInterFasesAtivo = false;


      txMenu = (Texture2D)Resources.Load("menu");
      reiniciar = (Texture2D)Resources.Load("reiniciar");

      //prefabs projeteis
      Pedra = (GameObject)Resources.Load("projeteis/Pedra");
      balaMetal = (GameObject)Resources.Load("projeteis/TiroMetal");
      missel = (GameObject)Resources.Load("projeteis/missel");
      misselTriplo = (GameObject)Resources.Load("projeteis/MisselTriplo");
      //primeiro projetil
      projAtual = GameObject.Find("tiro");

      imagesTiro[3] = (Texture)Resources.Load("logoMisselTriplo");
      imagesTiro[2] = (Texture)Resources.Load("LogoMisselSimples");
      imagesTiro[1] = (Texture)Resources.Load("LogoTiroMetal");
      imagesTiro[0] = (Texture)Resources.Load("logoTiroPedra");


      //escrece numero de sobreviventes na camera
      gameObject.GetComponent<movCam>().sobreviventes = this.alvos.Length;

      DadosFases df = GameObject.Find("ConfigFases").GetComponent<DadosFases>();
      tiros = df.tiros;
      leds3 = df.Leds3;
      leds2 = df.Leds2;
   }

   void LateUpdate() {
      if (Input.GetKeyDown(KeyCode.Escape) && !MenuInterFases.MenuInterFasesAtivo) {
         MenuInterFases.pause = true;
         MenuInterFases.proximo = false;
         gameObject.AddComponent<MenuInterFases>();
      }

   }
   //estabelece qual o tipo de tiro que será lançado
   public void carregaTiro(int t) {

      if (Intro.liberado) {
         bool naLancou = false;
         if (GameObject.Find("tiro") == null) {
            //será do mesmo tipo e porem no posTiro
            naLancou = true;
         } else {
            if (GameObject.Find("tiro").transform.position != GameObject.Find("posTiro").transform.position) {
               naLancou = true;
            }
         }

         if (contTiro == t & naLancou) {
            contTiro += 1;
            verificaFimFase();
            if (tiros.Length > contTiro) {
               //selecionar o proximo
               switch (tiros[contTiro]) {
                  case 0:
                     carregaPedra();
                     tpAlvo = 0;
                     break;
                  case 1:
                     carregaMetal();
                     tpAlvo = 1;
                     break;
                  case 2:
                     carregaMisselSimples();
                     tpAlvo = 2;
                     break;
                  case 3:
                     carregaMisselTriplo();
                     tpAlvo = 3;
                     break;
               }
               int n = 0;
               //permite a mira
               gameObject.GetComponent<movCam>().recarregar = false;
               //verifica numero de sobreviventes
               foreach (GameObject go in alvos) {
                  if (go != null) {
                     n += 1;
                  }
               }
               //escrece numero de sobreviventes na camera
               gameObject.GetComponent<movCam>().sobreviventes = n;
            }
         }
      }
   }
   //fantasma, verifica que eixo de corda permite o click do mouse
   bool iniciarAlvo(RaycastHit hit, Ray ray, float distCam) {
      if (Physics.Raycast(ray, out hit, distCam)) {
         if (hit.transform.name == "tiro") {
            return true;
         }
         return false;
      } else {
         return false;
      }
   }

   void OnGUI() {
      if (menuAtivo && !MenuInterFases.MenuInterFasesAtivo) {
         if (tempFimFase > 3f) {
            //botao de menu
            GUIStyle gsmenu = new GUIStyle();
            if (GUI.Button(new Rect(0, 0, Screen.width / 12, Screen.height / 6), txMenu, gsmenu)) {
               MenuInterFases.pause = true;
               MenuInterFases.proximo = false;
               gameObject.AddComponent<MenuInterFases>();
            }
            //------------------------FIM MENU


            //indicadores de armas
            int p = 0;
            GUIStyle gs = new GUIStyle();
            foreach (int t in tiros) {
               if (p > contTiro) {
                  GUI.Box(new Rect(Screen.width / 20 / 4 * -1, Screen.height / 16 * (3 + p), Screen.width / 16, Screen.height / 10), imagesTiro[t], gs);
               }
               p += 1;
            }
            //-------------------------FIM PROJETEIS--------
         } else {
            tempFimFase += Time.deltaTime;
         }
      }
   }

   //limpar fumaça
   public static void apagarPoeira() {
      GameObject[] p = GameObject.FindGameObjectsWithTag("poeira");
      foreach (GameObject go in p) {
         Destroy(go);
      }
   }

   void carregaPedra() {
      //renderiza o sprite do tiro na interface grafica
      GameObject.Find("ImgArmaPedra").renderer.enabled = true;
      GameObject.Find("ImgArmaMetal").renderer.enabled = false;
      //destroi projetil do tiro atual
      try {
         projAtual.transform.parent = null;
         projAtual.rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;
         projAtual.transform.name = "Atirado";
      } catch {
      }

      GameObject novoTiro = (GameObject)Instantiate(Pedra);
      novoTiro.name = "tiro";
      projAtual = novoTiro;

      //adiciona filho, limpa parametros e coloca na possição do tiro
      projAtual.transform.parent = GameObject.Find("arma").transform;
      projAtual.transform.position = GameObject.Find("posTiro").transform.position;
      projAtual.transform.rotation = GameObject.Find("posTiro").transform.rotation;

      tiro = true;
      procAlvo = false;
      atirou = true;
   }

   void carregaMetal() {
      //renderiza o sprite do tiro na interface grafica
      GameObject.Find("ImgArmaPedra").renderer.enabled = false;
      GameObject.Find("ImgArmaMetal").renderer.enabled = true;
      //destroi projetil do tiro atual
      try {
         projAtual.transform.parent = null;
         projAtual.rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;
         projAtual.transform.name = "Atirado";
      } catch {
      }

      //instancia o objeto tiro com o sprite especifico
      GameObject novoTiro = (GameObject)Instantiate(balaMetal);
      novoTiro.name = "tiro";
      projAtual = novoTiro;

      //adiciona filho, limpa parametros e coloca na possição do tiro
      projAtual.transform.parent = GameObject.Find("arma").transform;
      projAtual.transform.position = GameObject.Find("posTiro").transform.position;
      projAtual.transform.rotation = GameObject.Find("posTiro").transform.rotation;

      tiro = true;
      procAlvo = false;
      atirou = true;
   }

   void carregaMisselSimples() {
      //renderiza o sprite do tiro na interface grafica
      GameObject.Find("ImgArmaPedra").renderer.enabled = false;
      GameObject.Find("ImgArmaMetal").renderer.enabled = false;
      //destroi projetil do tiro atual
      try {
         projAtual.transform.parent = null;
         projAtual.rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;
         projAtual.transform.name = "Atirado";
      } catch {
      }

      //instancia o objeto tiro com o sprite especifico
      GameObject novoTiro = (GameObject)Instantiate(missel);
      novoTiro.name = "tiro";
      projAtual = novoTiro;

      //adiciona filho, limpa parametros e coloca na possição do tiro

      projAtual.transform.parent = GameObject.Find("arma").transform;
      projAtual.transform.position = GameObject.Find("posTiro").transform.position;

      //chama funcao para apagar fumça
      apagarPoeira();

      tiro = true;
      procAlvo = false;
      atirou = true;
  }


   void carregaMisselTriplo() {
      //renderiza o sprite do tiro na interface grafica
      GameObject.Find("ImgArmaMetal").renderer.enabled = false;
      GameObject.Find("ImgArmaPedra").renderer.enabled = false;
      //destroi projetil do tiro atual
      try {
         projAtual.transform.parent = null;
         projAtual.rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;
         projAtual.transform.name = "Atirado";
      } catch {
      }

      //instancia o objeto tiro com o sprite especifico
      GameObject novoTiro = (GameObject)Instantiate(misselTriplo);
      novoTiro.name = "tiro";
      projAtual = novoTiro;

      //adiciona filho, limpa parametros e coloca na possição do tiro
      projAtual.transform.parent = GameObject.Find("arma").transform;
      projAtual.transform.position = GameObject.Find("posTiro").transform.position;

      //chama funcao para apagar fumça
      apagarPoeira();
      tiro = true;
      procAlvo = false;
      atirou = true;
   }

   //verifica se todos os objetivos foram derrubados chamando a mensagem de fim de faze feliz
   void verificaFimFase() {
      foreach (GameObject go in alvos) {
         if (go != null) {
            //se o tiro é menor que a array tiros
            if (contTiro >= tiros.GetLength(0)) {
               //caso tenha terminado todos os tiros, porem nao a faze...
               connectBD.enviaEmail_Admin("admin@mail.example", PlayerPrefs.GetString("ID", "NA") + " - Não passou - " + Application.loadedLevel.ToString(), "");
               MenuInterFases.proximo = false;
               MenuInterFases.pause = false;
               gameObject.AddComponent<MenuInterFases>();
            }
            //caso ainda tem o proximo tiro nao sai da faze ainda

            return;

         }
      }
      //caso tenha derrubado tudo
      //activa a proxima fase
      PlayerPrefs.SetInt("F0" + (movCam.numFase() + 1).ToString().PadLeft(2, '0') + "LIB", 1);

      PlayerPrefs.SetInt("F0" + Application.loadedLevel.ToString().PadLeft(2, '0') + "PTS", movCam.pontosFase);
      PlayerPrefs.SetInt("F0" + Application.loadedLevel.ToString().PadLeft(2, '0') + "LED", saldoLeds());


      MenuInterFases.proximo = true;
      MenuInterFases.pause = false;
      gameObject.AddComponent<MenuInterFases>();
      print("PASSOU");

      return;
   }

   int saldoLeds() {
      if (contTiro <= leds3) {
         return 3;
      } else if (contTiro <= leds2) {
         return 2;
      } else {
         return 1;
      }
   }

   public void AddAlvo(GameObject novoAlvo) {
      int i = 0;
      foreach (GameObject go in alvos) {
         if (go == null) {
            alvos[i] = novoAlvo;
            return;
         }
         i++;
      }
   }
}
