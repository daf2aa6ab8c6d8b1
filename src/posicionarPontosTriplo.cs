/*
 * Lets the player drag a set of target points with touch or mouse, then launch a triple missile by
 * tapping this object. Start gives the main camera's movCam a list of objects in Exc. While
 * movCam.excecaoLib is set, LateUpdate picks a point on press and moves it while held. On release
 * it orients the point against the camera limits through posicaoManipulador and calls
 * liberaSaidaExcecao. Tapping this object runs finalizar, which locks the points, starts the
 * missiles, saves the positions in an ultimosPts component on the camera and removes this script,
 * after which OnGUI offers a button that restores those positions.
 */
using UnityEngine;
using System.Collections;

public class posicionarPontosTriplo : MonoBehaviour {
	public GameObject pt1;
	public GameObject pt2;
	public GameObject pt3;
	public GameObject pt4;
	public GameObject pt5_1;
	public GameObject pt5_2;
	public GameObject pt5_3;
	public GameObject start;
	public GameObject M_1;
	public GameObject M_2;
	public GameObject M_3;
	public GameObject exM_1;
	public GameObject exM_2;
	public GameObject exM_3;
	public GameObject s_1;
	public GameObject s_2;
	public GameObject s_3;
	
	public GameObject missel3Girar;
	
	public GameObject cadeado;
	private Texture recMem;
	/// <summary>
	/// Offset between the far drag point p and the grabbed point's position, taken at grab time so
	/// the point keeps its place relative to the cursor instead of snapping to it.
	/// </summary>
	private Vector3 dif;
	/// <summary>
	/// True while a point is held; it makes later frames move ptMov instead of raycasting again.
	/// </summary>
	public bool achou;
	public float timeVida=5f;
	private GameObject ptMov;
	void Start () {
		// The list ends with eight entries: this object, the first child of pt1 to pt4, and exM_1
		// to exM_3; the capacity of 5 only presizes it.
		ArrayList lista=new ArrayList(5);
		lista.Add(this.gameObject);
		lista.Add(pt1.transform.GetChild(0).gameObject);
		lista.Add(pt2.transform.GetChild(0).gameObject);
		lista.Add(pt3.transform.GetChild(0).gameObject);
		lista.Add(pt4.transform.GetChild(0).gameObject);
		lista.Add(exM_1);
		lista.Add(exM_2);
		lista.Add(exM_3);
		GameObject.Find("Main Camera").GetComponent<movCam>().Exc=lista;
		// recMem is the texture drawn on the restore button in OnGUI.
		recMem=(Texture)Resources.Load("logoRecMemoria");
	}
	
	/// <summary>
	/// Raycast reach for picking; the drag point p lies ten times farther, 2000 units along the
	/// ray.
	/// </summary>
	private float distCam=200;
	Vector3 p=new Vector3();
	void LateUpdate () {
		if (!MenuInterFases.MenuInterFasesAtivo){
			if(GameObject.Find("Main Camera").GetComponent<movCam>().excecaoLib){
				if(Input.touchCount > 0|| Input.GetMouseButton(0)){
					
					RaycastHit hit=new RaycastHit();
					Ray ray;
					// A touch takes priority over the mouse when both are present.
					if(Input.touchCount > 0)
						ray=Camera.main.ScreenPointToRay(Input.GetTouch(0).position);		
					else
						ray=Camera.main.ScreenPointToRay(Input.mousePosition);
					
					p=ray.origin+ray.direction*distCam*10;
	
					if(!achou){
						ptMov=null;
						// The hit collider belongs to a child of a point, so the point is found by
						// comparing the hit's parent with each assigned point field.
						if(Physics.Raycast(ray,out hit,distCam) && hit.transform.parent){
							if(pt1 && hit.transform.parent.transform==pt1.transform){
								ptMov=pt1;
							}
							if(pt2 && hit.transform.parent.transform==pt2.transform){
								ptMov=pt2;
							}
							if(pt3 && hit.transform.parent.transform==pt3.transform){
								ptMov=pt3;
							}
							if(pt4 && hit.transform.parent.transform==pt4.transform){
								ptMov=pt4;
							}
							if(pt5_1 && hit.transform.parent.transform==pt5_1.transform){
								ptMov=pt5_1;
							}
							if(pt5_2 && hit.transform.parent.transform==pt5_2.transform){
								ptMov=pt5_2;
							}
							if(pt5_3 && hit.transform.parent.transform==pt5_3.transform){
								ptMov=pt5_3;
							}
							// A hit on this object launches the missiles; the rest of this frame
							// still runs, since the Destroy(this) inside finalizar takes effect
							// only at the end of the frame.
							if(hit.transform==this.gameObject.transform){
								finalizar();
							}
							if(ptMov){
								achou=true;
								dif=p-ptMov.transform.position;
							}
						}
					}else {
						// Example: if at grab time p was (10,5,0) and the point (8,5,0), dif is
						// (2,0,0), so a later p of (14,6,0) places the point at (12,6,0).
						ptMov.transform.position=(p-dif);
					}
				}else {
					// On release the grab ends, and only when a point was held is it oriented and
					// movCam told that the exception may end.
					achou=false;
					if(ptMov){
						posicaoManipulador(ptMov);
						GameObject.Find("Main Camera").GetComponent<movCam>().liberaSaidaExcecao();
					}
					ptMov=null;
				}
			}
		}
	}
	
	/// <summary>
	/// Chooses the point's rotation from where it sits against the camera limits, with a 4 unit
	/// margin. Cases run in order: top-middle, top-left, top-right, right-middle, bottom-right,
	/// bottom-left and left-middle. The first match returns with sparkle emission off. A point
	/// clear of all edges, or near only the bottom edge, falls through to the default rotation with
	/// emission on.
	/// </summary>
	private void posicaoManipulador(GameObject ptMov){
		movCam cam=GameObject.Find("Main Camera").GetComponent<movCam>();
		// Example: with Ymax 20, Xmin -30 and Xmax 30, a point at (0,17) gives 21 > 20, -4 > -30
		// and 4 < 30, so it takes this top-middle case.
		if(ptMov.transform.position.y+4 > cam.Ymax){
			if(ptMov.transform.position.x-4 > cam.Xmin){
				if(ptMov.transform.position.x+4 < cam.Xmax){
				ptMov.transform.rotation=new Quaternion (0,180,0,0);
				ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit=false;
				return;
				}
			}
		}
		if(ptMov.transform.position.y+4 > cam.Ymax){
			if(ptMov.transform.position.x-4 < cam.Xmin){
				print ("ponta");
				ptMov.transform.rotation=new Quaternion (180,-270,0,0);
				ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit=false;
				return;
			}
		}
		if(ptMov.transform.position.y+4 > cam.Ymax){
			if(ptMov.transform.position.x+4 > cam.Xmax){
				print ("ponta");
				ptMov.transform.rotation=new Quaternion (-180,-270,0,0);
				ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit=false;
				return;
			}
		}
		// The side-middle cases require y to stay within the limits after the margin, which leaves
		// the corners to their own cases.
		if(ptMov.transform.position.x+4 > cam.Xmax){
			if(ptMov.transform.position.y+4 < cam.Ymax){
				if(ptMov.transform.position.y-4 > cam.Ymin){
				print ("ponta");
				ptMov.transform.rotation=new Quaternion (-270,-270,0,0);
				ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit=false;
				return;
				}
			}
		}
		if(ptMov.transform.position.x+4 > cam.Xmax){
			if(ptMov.transform.position.y-4 < cam.Ymin){
				print ("ponta");
				ptMov.transform.rotation=new Quaternion (-270,-180,0,0);
				ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit=false;
				return;
			}
		}
		if(ptMov.transform.position.x-4 < cam.Xmin){
			if(ptMov.transform.position.y-4 < cam.Ymin){
				print ("ponta");
				ptMov.transform.rotation=new Quaternion (270,-180,0,0);
				ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit=false;
				return;
			}
		}
		if(ptMov.transform.position.x-4 < cam.Xmin){
			if(ptMov.transform.position.y+4 < cam.Ymax){
				if(ptMov.transform.position.y-4 > cam.Ymin){
				print ("ponta");
				ptMov.transform.rotation=new Quaternion (270,-270,0,0);
				ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit=false;
				return;
				}
			}
		}
		ptMov.transform.FindChild("alvo").transform.FindChild("SparkleParticles").GetComponent<ParticleAnimator>().particleEmitter.emit=true;
		ptMov.transform.rotation=new Quaternion (360,0,0,0);
	}
	
	/// <summary>
	/// Runs once, when this object is tapped. It shrinks the point colliders, marks pt1, and starts
	/// the three missiles counting. It sets this object flying under rotation with timeVida as its
	/// lifetime and saves the positions. It then places a cadeado copy 3 units above each point and
	/// marker prefabs on the points, clears start and every object tagged alvoMissel, and removes
	/// this component.
	/// </summary>
	public void finalizar(){	
		// pt1 to pt4 get a 0.5 by 0.5 by 1 box, and pt5_1 to pt5_3 a 0.75 by 0.75 by 9 box.
		pt1.transform.GetComponent<BoxCollider>().size=new Vector3(0.5f,0.5f,1f);
		pt1.transform.GetChild(0).renderer.material.color=new Color(0.78f,0.058f,0.086f,1);
		pt1.gameObject.GetComponent<sensor>().piscar=true;
		pt1.gameObject.GetComponent<Light>().color=new Color(0.78f,0.058f,0.086f,1);
		pt1.transform.GetChild(1).renderer.material.color=new Color(0.78f,0.058f,0.086f,1);
		pt2.transform.GetComponent<BoxCollider>().size=new Vector3(0.5f,0.5f,1f);
		pt3.transform.GetComponent<BoxCollider>().size=new Vector3(0.5f,0.5f,1f);
		pt4.transform.GetComponent<BoxCollider>().size=new Vector3(0.5f,0.5f,1f);
		pt5_1.transform.GetComponent<BoxCollider>().size=new Vector3(0.75f,0.75f,9f);
		pt5_2.transform.GetComponent<BoxCollider>().size=new Vector3(0.75f,0.75f,9f);
		pt5_3.transform.GetComponent<BoxCollider>().size=new Vector3(0.75f,0.75f,9f);
		M_1.GetComponent<rotationTriplo>().iniciaContagem();
		M_2.GetComponent<rotationTriplo>().iniciaContagem();
		M_3.GetComponent<rotationTriplo>().iniciaContagem();
		missel3Girar.GetComponent<MisselTriploGirar>().girar=true;
		this.gameObject.GetComponent<rotation>().enabled=true;
		// Turning off isKinematic hands this object to the physics engine, so collisions and
		// forces now move it.
		this.gameObject.rigidbody.isKinematic=false;		
		this.gameObject.GetComponent<rotation>().tempoVida=timeVida;
		pt1.gameObject.GetComponent<sensor>().piscar=true;
		pt1.gameObject.GetComponent<Light>().color=new Color(0.78f,0.058f,0.086f,1);
		// The positions are kept on the camera rather than here, because this component is removed
		// at the end of finalizar while OnGUI reads them from the camera.
		GameObject.Find("Main Camera").AddComponent<ultimosPts>();
		GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt1=pt1.transform.position;
		// pt1 is stored outside the try; an exception on any later line skips the remaining copies
		// without stopping finalizar.
		try {
			GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt2=pt2.transform.position;
			GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt3=pt3.transform.position;
			GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt4=pt4.transform.position;
			GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt5_1=pt5_1.transform.position;
			GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt5_2=pt5_2.transform.position;
			GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt5_3=pt5_3.transform.position;
		}catch {}
		Instantiate(cadeado, pt1.transform.position+new Vector3(0,3,0),Quaternion.identity);
		Instantiate(cadeado, pt2.transform.position+new Vector3(0,3,0),Quaternion.identity);
		Instantiate(cadeado, pt3.transform.position+new Vector3(0,3,0),Quaternion.identity);
		Instantiate(cadeado, pt4.transform.position+new Vector3(0,3,0),Quaternion.identity);
		Instantiate(cadeado, pt5_1.transform.position+new Vector3(0,3,0),Quaternion.identity);
		Instantiate(cadeado, pt5_2.transform.position+new Vector3(0,3,0),Quaternion.identity);
		Instantiate(cadeado, pt5_3.transform.position+new Vector3(0,3,0),Quaternion.identity);
		try{
			// The active marker is parented under the object named tiro; the rename further down
			// must come after this Find, or the lookup would fail.
			GameObject clo=(GameObject) Instantiate(Resources.Load("prefabs/misselAlvoAtivo"), pt1.transform.position+new Vector3(0,3,0),Quaternion.identity);
			clo.gameObject.transform.position=pt1.transform.position;
			clo.gameObject.transform.parent=GameObject.Find("tiro").gameObject.transform;
			clo.gameObject.name="misselAlvoAtivo";
			
			// Standby markers become children of pt2 to pt4 and s_1 to s_3, so they follow those
			// objects; the last three share one name.
			clo=(GameObject) Instantiate(Resources.Load("prefabs/misselAlvoStandyBy"), pt2.transform.position+new Vector3(0,0,0),Quaternion.identity);
			clo.gameObject.transform.parent=pt2.transform;
			clo.gameObject.name="misselAlvoStandyBy1";
			
			clo=(GameObject) Instantiate(Resources.Load("prefabs/misselAlvoStandyBy"), pt3.transform.position+new Vector3(0,0,0),Quaternion.identity);
			clo.gameObject.transform.parent=pt3.transform;
			clo.gameObject.name="misselAlvoStandyBy2";
			
			clo=(GameObject) Instantiate(Resources.Load("prefabs/misselAlvoStandyBy"), pt4.transform.position+new Vector3(0,0,0),Quaternion.identity);
			clo.gameObject.transform.parent=pt4.transform;
			clo.gameObject.name="misselAlvoStandyBy3";
			
			clo=(GameObject) Instantiate(Resources.Load("prefabs/misselAlvoStandyBy"), s_1.transform.position+new Vector3(0,0,0),Quaternion.identity);
			clo.gameObject.transform.parent=s_1.transform;
			clo.gameObject.name="misselAlvoStandyBy4";
			
			clo=(GameObject) Instantiate(Resources.Load("prefabs/misselAlvoStandyBy"), s_2.transform.position+new Vector3(0,0,0),Quaternion.identity);
			clo.gameObject.transform.parent=s_2.transform;
			clo.gameObject.name="misselAlvoStandyBy4";
			
			clo=(GameObject) Instantiate(Resources.Load("prefabs/misselAlvoStandyBy"), s_3.transform.position+new Vector3(0,0,0),Quaternion.identity);
			clo.gameObject.transform.parent=s_3.transform;
			clo.gameObject.name="misselAlvoStandyBy4";
		}catch (UnityException e){
			print (e.Message);
		}
		
		Destroy(start);
		GameObject[] alvosMissel=GameObject.FindGameObjectsWithTag("alvoMissel");
		foreach(GameObject alvoMissel in alvosMissel){
			Destroy(alvoMissel);
		}
		// Destroy(this) removes only this component and only at the end of the frame, so the
		// following lines still run.
		Destroy(this);
		// Detaches this object's parent from its own parent, leaving that parent at the root of
		// the hierarchy.
		this.transform.parent.transform.parent=null;
		GameObject tiro=GameObject.Find("tiro");
		// After the rename, lookups for tiro no longer find this object.
		tiro.gameObject.name="Missel atirado";
		GameObject.Find("Main Camera").GetComponent<movCam>().alvoAtual=1;
	}
	void OnGUI() {
		if (!MenuInterFases.MenuInterFasesAtivo){
			// The button appears only while the camera has an ultimosPts, which finalizar adds.
			if (GameObject.Find("Main Camera").GetComponent<ultimosPts>()){
				GUIStyle stile=new GUIStyle();
				// The empty GUIStyle draws only the texture, with no button frame; on a 1920 by
				// 1080 screen the rect is 160 wide and 180 high, at x 0 and y 180.
				if(GUI.Button(new Rect(0,Screen.height/6,Screen.width/12,Screen.height/6),recMem, stile)){
					// Clicking moves each point back to its saved position; an exception stops the
					// remaining points and is ignored.
					try {
						pt1.transform.position=(GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt1);
						pt2.transform.position=(GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt2);
						pt3.transform.position=(GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt3);
						pt4.transform.position=(GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt4);
						pt5_1.transform.position=(GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt5_1);
						pt5_2.transform.position=(GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt5_2);
						pt5_3.transform.position=(GameObject.Find("Main Camera").GetComponent<ultimosPts>().pt5_3);
					}catch {}
				}
			}
		}
	}
}
