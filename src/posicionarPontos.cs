/*
 * Lets the player drag five point objects with the mouse or first touch, and finishes the
 * placement when this object itself is hit. Start registers this object and each point's first
 * child in the main camera's movCam Exc list and loads the button image. While no interphase menu
 * is active and movCam.excecaoLib is true, LateUpdate grabs a point on press, moves it each frame
 * and, on release, orients it with posicaoManipulador before calling movCam.liberaSaidaExcecao.
 * finalizar locks the points, stores their positions in a ultimosPts component added to the
 * camera, spawns lock and missile prefabs and removes this script. Once ultimosPts exists, OnGUI
 * shows a button that moves the points back to those stored positions.
 */
using UnityEngine;
using System.Collections;

public class posicionarPontos : MonoBehaviour {

	public GameObject pt1;
	public GameObject pt2;
	public GameObject pt3;
	public GameObject pt4;
	public GameObject pt5;
	public GameObject start;
	public GameObject cadeado;
	/// <summary>
	/// Maximum raycast length for picking; the drag point is projected ten times farther along the
	/// ray.
	/// </summary>
	private float distCam= 200;
	private Quaternion Qstart;
	/// <summary>
	/// Image for the restore button drawn in OnGUI.
	/// </summary>
	private Texture recMem;
	Vector3 p;
	Vector3 dif;
	/// <summary>
	/// True from the frame a point is grabbed until the press ends; while true, no new raycast is
	/// made.
	/// </summary>
	public bool achou;
	/// <summary>
	/// Point currently being dragged, or null.
	/// </summary>
	private GameObject ptMov;
	// Use this for initialization
	void Start () {
		Qstart = pt1.transform.rotation;
		ArrayList alist = new ArrayList(5);
			
		alist.Add(gameObject);  
		alist.Add(pt1.transform.GetChild(0).gameObject);  
		alist.Add(pt2.transform.GetChild(0).gameObject);  
		alist.Add(pt3.transform.GetChild(0).gameObject); 
		alist.Add(pt4.transform.GetChild(0).gameObject); 
		alist.Add(pt5.transform.GetChild(0).gameObject); 
		GameObject.Find("Main Camera").GetComponent<movCam>().Exc = alist;
		recMem = (Texture)Resources.Load("logoRecMemoria");
	}
	void LateUpdate(){
		if(MenuInterFases.MenuInterFasesAtivo==false && GameObject.Find("Main Camera").GetComponent<movCam>().excecaoLib){
			if(Input.touchCount>0 || Input.GetMouseButton(0)){
				RaycastHit hit = new RaycastHit();
				Ray ray = Camera.main.ScreenPointToRay(Input.touchCount>0?(Vector3)Input.GetTouch(0).position:Input.mousePosition); 
				// Projects the press far along the ray, so moving the cursor shifts p in the plane
				// the drag uses.
				p = ray.origin + ray.direction * distCam*10;  
				// A new pick is made only when nothing is held; the held point stays selected
				// until release.
				if(!achou){
					ptMov =null;
					
					if(Physics.Raycast(ray, out hit,distCam)) {
						// Only colliders whose parent is one of the points select it; if several
						// checks matched, the last one would win.
						if(hit.transform.parent){
							if(pt1&& hit.transform.parent.transform==pt1.transform){
								ptMov = pt1;
							}
							if(pt2&&hit.transform.parent.transform==pt2.transform){
								ptMov = pt2;
							}
							if(pt3&&hit.transform.parent.transform==pt3.transform){
								ptMov = pt3;
							}
							if(pt4&&hit.transform.parent.transform==pt4.transform){
								ptMov = pt4;
							}
							if(pt5&&hit.transform.parent.transform==pt5.transform){
								ptMov = pt5;
							}
							
						}
						
						
						// Hitting this object's own collider finishes the level instead of
						// dragging.
						if(hit.transform == transform.gameObject.transform){
							finalizar();
						}
						
						if(ptMov){
							achou = true;
							// Grab offset, so the point keeps its spot under the cursor. Example:
							// p=(100,50,0) and point at (98,50,0) give dif=(2,0,0); when p reaches
							// (110,50,0) the point goes to (108,50,0).
							dif = p-ptMov.transform.position;
						}
						
						
					}
				}
				else{
					
					ptMov.transform.position = p-dif;
				}
			}
			else{
				// Release: orient and unlock only if a point was being dragged, then clear the
				// selection.
				achou = false;
				if(ptMov){
					posicaoManipulador(ptMov);
					GameObject.Find("Main Camera").GetComponent<movCam>().liberaSaidaExcecao();
				}
				ptMov = null;
			}
		}
	}
	/// <summary>
	/// Compares the point's position, widened by a margin of 4, with movCam's Xmin/Xmax/Ymin/Ymax;
	/// the first matching case is top middle, top-left, top-right, right, bottom-right,
	/// bottom-left, then left. Each edge case sets a fixed rotation and stops the sparkle emitter;
	/// otherwise the emitter runs and the default rotation is set. Example: with Ymax=50, Xmin=0,
	/// Xmax=100, a point at (50,47) gives 51&gt;50, 46&gt;0 and 54&lt;100, so the top-middle case
	/// applies.
	/// </summary>
	void posicaoManipulador(GameObject ptMov){
		
		movCam cam = GameObject.Find("Main Camera").GetComponent<movCam>();
		
		
		if(ptMov.transform.position.y+4>cam.Ymax && ptMov.transform.position.x-4>cam.Xmin && ptMov.transform.position.x+4<cam.Xmax  ){
				
			ptMov.transform.rotation =new Quaternion(0.0f,180,0.0f,0.0f);
			
			ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit = false; 
		}	
		else if(ptMov.transform.position.y+4>cam.Ymax && ptMov.transform.position.x-4<cam.Xmin ){
				print("ponta");
			ptMov.transform.rotation =new Quaternion(180,-270,0.0f,0.0f);
			
			ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit = false; 
		}	
		else if(ptMov.transform.position.y+4>cam.Ymax && ptMov.transform.position.x+4>cam.Xmax ){
				print("ponta");
			ptMov.transform.rotation =new Quaternion(-180,-270,0.0f,0.0f);
			
			ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit = false; 
		}	
		else if(ptMov.transform.position.x+4>cam.Xmax && ptMov.transform.position.y+4<cam.Ymax &&ptMov.transform.position.y-4>cam.Ymin  ){
				print("ponta");
			ptMov.transform.rotation =new Quaternion(-270,-270,0.0f,0.0f);
			
			ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit = false; 
			
		}	
		else if(ptMov.transform.position.x+4>cam.Xmax && ptMov.transform.position.y-4<cam.Ymin ){
				print("ponta");
			ptMov.transform.rotation =new Quaternion(-270,-180,0.0f,0.0f);
			
			ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit = false; 
		}	
		else if(ptMov.transform.position.x-4<cam.Xmin && ptMov.transform.position.y-4<cam.Ymin ){
				print("ponta");
			ptMov.transform.rotation =new Quaternion(270,-180,0.0f,0.0f);
			
			ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit = false; 
		}	
		else if(ptMov.transform.position.x-4<cam.Xmin && ptMov.transform.position.y+4<cam.Ymax&& ptMov.transform.position.y-4>cam.Ymin ){
				print("ponta");
			ptMov.transform.rotation =new Quaternion(270,-270,0.0f,0.0f);
			
			ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit = false; 
		}	
		else{
			
			ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit = true; 
			ptMov.transform.rotation =new Quaternion(360.0f,0.0f,0.0f,0.0f);
		}
		
	}
	/// <summary>
	/// pt1 is used outside any try, so it must be set; failures for pt2–pt5 are swallowed, and the
	/// first failing line skips the rest of its block.
	/// </summary>
	public void finalizar(){
		
		// Shrinks each point's box collider to 0.5×0.5×1.
		pt1.transform.GetComponent<BoxCollider>().size = new Vector3(0.5f,0.5f,1);
		pt1.transform.GetChild(0).renderer.material.color = new Color(0.780f,0.058f,0.086f,1f);
		try{
			pt2.transform.GetComponent<BoxCollider>().size = new Vector3(0.5f,0.5f,1);
			pt3.transform.GetComponent<BoxCollider>().size = new Vector3(0.5f,0.5f,1);
			pt4.transform.GetComponent<BoxCollider>().size = new Vector3(0.5f,0.5f,1);
			pt5.transform.GetComponent<BoxCollider>().size = new Vector3(0.5f,0.5f,1);
		}catch{
		}
		// Enables this object's rotation component with tempoVida 5 and hands the body to physics.
		gameObject.GetComponent<rotation>().enabled = true;
		gameObject.rigidbody.isKinematic = false;
		gameObject.GetComponent<rotation>().tempoVida = 5;
		pt1.gameObject.GetComponent<sensor>().piscar = true;
		pt1.gameObject.GetComponent<Light>().color = new Color(0.780f,0.058f,0.086f,1f);
		
		pt1.transform.GetChild(1).renderer.material.color = new Color(0.780f,0.058f,0.086f,1f);
		// Adds a new ultimosPts on every call; the GetComponent calls below return the first one
		// found.
		GameObject.Find("Main Camera").AddComponent<ultimosPts>();
		GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt1 = pt1.transform.position;
		try{  
		GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt2 = pt2.transform.position;
		GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt3 = pt3.transform.position;
		GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt4 = pt4.transform.position;
		GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt5 = pt5.transform.position;
		// ativo is set only if every point's position was stored without an exception.
		GameObject.Find("Main Camera").GetComponent<ultimosPts>().ativo= true;
		}catch{
			
		}
			// Lifts a lock prefab 5 units above each point and destroys every object tagged
			// alvoMissel.
			Destroy(start);      
			Instantiate(cadeado,pt1.transform.position+new Vector3(0,5,0),Quaternion.identity);
			Instantiate(cadeado,pt2.transform.position+new Vector3(0,5,0),Quaternion.identity);
			Instantiate(cadeado,pt3.transform.position+new Vector3(0,5,0),Quaternion.identity);
			Instantiate(cadeado,pt4.transform.position+new Vector3(0,5,0),Quaternion.identity);
			Instantiate(cadeado,pt5.transform.position+new Vector3(0,5,0),Quaternion.identity);
			GameObject[] alvosMissel = GameObject.FindGameObjectsWithTag("alvoMissel");
			
			foreach (GameObject alvoMissel in alvosMissel) {
				Destroy(alvoMissel);
			}
			// Unity defers Destroy to the end of the frame, so the rest of this method still runs.
			Destroy(this);
		try{
			// Spawned 3 units above pt1, then moved onto pt1's exact position and placed under the
			// object named "tiro".
			GameObject Missel  = (GameObject)Instantiate(Resources.Load("prefabs/misselAlvoAtivo"),pt1.transform.position+new Vector3(0,3,0),Quaternion.identity);
			Missel.gameObject.transform.position = pt1.transform.position;
			Missel.gameObject.transform.parent = GameObject.Find("tiro").gameObject.transform;
			Missel.gameObject.name= "misselAlvoAtivo";
			// Each remaining point gets a standby missile parented to it and numbered 1 to 4 in
			// its name.
			Missel  = (GameObject)Instantiate(Resources.Load("prefabs/misselAlvoStandyBy"),pt2.transform.position+new Vector3(0,0,0),Quaternion.identity);
			Missel.gameObject.transform.parent = pt2.transform;
			Missel.gameObject.name= "misselAlvoStandyBy1";
			Missel  = (GameObject)Instantiate(Resources.Load("prefabs/misselAlvoStandyBy"),pt3.transform.position+new Vector3(0,0,0),Quaternion.identity);
			Missel.gameObject.transform.parent = pt3.transform;
			Missel.gameObject.name= "misselAlvoStandyBy2";
			Missel  = (GameObject)Instantiate(Resources.Load("prefabs/misselAlvoStandyBy"),pt4.transform.position+new Vector3(0,0,0),Quaternion.identity);
			Missel.gameObject.transform.parent = pt4.transform;
			Missel.gameObject.name= "misselAlvoStandyBy3";
			Missel  = (GameObject)Instantiate(Resources.Load("prefabs/misselAlvoStandyBy"),pt5.transform.position+new Vector3(0,0,0),Quaternion.identity);
			Missel.gameObject.transform.parent = pt5.transform;
			Missel.gameObject.name= "misselAlvoStandyBy4";
		}catch(UnityException e){
			print(e.Message);
		}
			// Detaches this object's parent from its own parent.
			transform.parent.transform.parent= null;
			GameObject tiro = GameObject.Find("tiro");
		    // After the rename, Find("tiro") no longer returns this object.
		    tiro.gameObject.name = "Missel atirado";
			GameObject.Find("Main Camera").GetComponent<movCam>().alvoAtual = 1;
	}
	
	void OnGUI(){
		// The button appears only after finalizar has added ultimosPts to the camera.
		if(MenuInterFases.MenuInterFasesAtivo==false && GameObject.Find("Main Camera").GetComponent<ultimosPts>()){
			GUIStyle bts = new GUIStyle();
			// Button at the left edge, one sixth down the screen, 1/12 of the width by 1/6 of the
			// height; the empty style draws only the image.
			if(GUI.Button (new Rect(0,Screen.height/6,Screen.width /12,Screen.height /6),recMem,bts)){
				try{
				// Restores saved positions; an exception on any point stops the remaining
				// assignments silently.
				pt1.transform.position = GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt1;
				pt2.transform.position = GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt2;
				pt3.transform.position = GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt3;
				pt4.transform.position = GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt4;
				pt5.transform.position = GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt5;
				}
				catch{
				}
			}
		}
	}
	 /// <summary>
	 /// Builds a new texture of the same size by walking source coordinates from a rotated start
	 /// corner with per-pixel step vectors; samples falling outside the source become transparent.
	 /// Apply uploads the pixels before returning.
	 /// </summary>
	 private Texture2D rotateTexture(Texture2D tex, float angle) {
		     Debug.Log("rotating" + tex.name);
		     Texture2D rotImage = new Texture2D(tex.width, tex.height);
		     int x,y;
		     float x1,y1,x2,y2;
		
		     int w = tex.width;
		     int h = tex.height;
		 
		     // Source coordinate of the destination's corner: the corner offset from the centre,
		     // rotated, then moved back by half the size.
		     float x0 = rot_x(angle, -w/2.0f, -h/2.0f) + w/2.0f;
		     float y0 = rot_y(angle, -w/2.0f, -h/2.0f) + h/2.0f;
		 
		     float dx_x = rot_x(angle, 1.0f, 0.0f);
		     float dx_y = rot_y(angle, 1.0f, 0.0f);
		     float dy_x = rot_x(angle, 0.0f, 1.0f);
		     float dy_y = rot_y(angle, 0.0f, 1.0f);
		 
		     x1 = x0;
		     y1 = y0;
		 
		     for(x=0;x<tex.width;++x) {
		         x2 = x1;
		         y2 = y1;
		         for(y=0;y<tex.height;++y) {
		             x2 += dx_x;
		             y2 += dx_y;
		             rotImage.SetPixel((int)Mathf.Floor(x), (int)Mathf.Floor(y), getPixel(tex, x2, y2));
		         }
		         x1 += dy_x;
		         y1 += dy_y;
		     }
		     rotImage.Apply();
		 
		     return rotImage;
		 }
		
		 /// <summary>
		 /// Floors the coordinates and returns Color.clear for anything outside 0..width-1 or
		 /// 0..height-1.
		 /// </summary>
		 private Color getPixel(Texture2D tex, float x, float y) {
		     Color pix;
		     int xx = (int) (Mathf.Floor(x));
		     int yy = (int) (Mathf.Floor(y));
		 
		     if (xx >= tex.width || xx < 0 ||
		        yy >= tex.height || yy < 0) {
		         pix = Color.clear;
		     } else {
		         pix = tex.GetPixel(xx, yy);
		     }
		     return pix;
		 }
		
		 /// <summary>
		 /// x part of a 2D rotation by angle degrees, converted to radians. Example: rot_x(90,1,0)
		 /// gives cos 0 = 0, and rot_y(90,1,0) gives sin 90 = 1.
		 /// </summary>
		 private float rot_x(float angle, float x, float y) {
		     float cos = Mathf.Cos(angle / 180.0f * Mathf.PI);
		     float sin = Mathf.Sin(angle / 180.0f * Mathf.PI);
		     return (x * cos + y * (-sin));
		 }
		 private float rot_y(float angle, float x, float y) {
		     float cos = Mathf.Cos(angle / 180.0f * Mathf.PI);
		     float sin = Mathf.Sin(angle / 180.0f * Mathf.PI);
		     return (x * sin + y * cos);
		 }
}
