using UnityEngine;

/// <summary>
/// A tunnel ring with nine children: 0-7 are wall cubes, 8 is the cube kept active while the ring
/// is idle. Once behind the player it is moved ahead of the ring before it.
/// </summary>
public class Ring : MonoBehaviour {
	private int margin = 5;
	private GameObject Player = null;
	private int indice_animazione;
	public static Color temp_color;
	private GameObject tunnel;
	private Transform[] figli = new Transform[9];
	public static int counter = 0;
	private bool cubes_ok = true ;
	
	void Start () {
		tunnel = GameObject.Find("Tunnel");
		Player = GameObject.Find("Main Camera");
		transform.parent = tunnel.transform;

		for(int i = 0 ; i < 9 ; i++) {
			figli[i] = transform.GetChild(i) ;
		}
		
		optimize_ring() ;
	}
	
	void Update () {
		if(Move.morte)
			return ;

		// margin lets the ring pass 5 units behind the camera before it is recycled.
		if(transform.position.z < Player.transform.position.z - margin) {
			if(Move.play && !Menu_GUI.starting) {
				// Cubes are reset and the ring cleared before moving, so no obstacle from the old
				// pass travels with it.
				BroadcastMessage("reset_cube",SendMessageOptions.DontRequireReceiver);
				// resetto ogni cubo
				
				optimize_ring() ;

				// Index of the ring placed most recently; +23 keeps the value non-negative when
				// array_index is 0, e.g. index 0 gives 22. Assumes Global.rings holds 23 rings.
				int i = (Global.array_index + 23 - 1) % 23 ;
	
				// tutti gli oggetti che stanno andando in pensione  
				// vengono chiamati per l'ultima volta
				BaseAnimation anim = BaseAnimation.first_of_pool;
				while(anim) {
					// Animations run once more here so they can finish before this ring jumps
					// forward.
					anim.activate_animation() ;
					anim = anim.next_animation_pointer ;
				}  
				
				Vector3 temp = Vector3.forward * 10;

				// se sta ancora disegnando la curva
				if(Global.lunghezza_curva > 0) {
					
					Global.lunghezza_curva--;
				
					// While a curve is pending each ring is offset 9 units along direzione_curva
					// on top of the 10 forward, bending the tunnel a step at a time.
					temp = temp + Global.direzione_curva * 9;	// interpolazione lineare
				} else {
					Global.after_delay--;
				}


				transform.position = Global.rings[i].transform.position + temp;

				// punto all'anello successivo
				Global.array_index = (Global.array_index + 1) % 23;
				
				// siamo allo step dove cambiare colore e aumentare velocita'			
				if(counter >= 10) {
					counter = 0;
					if(Global.current_track == TRACK.SUPERLUMINAL) {
						if(Menu_GUI.punteggio < 150) {
							// Colour runs through a ramp in steps of 150 points, e.g. score 75 is
							// halfway between red and yellow. From 900 points on the colour is
							// left unchanged.
							temp_color = Color.Lerp(Color.red , Color.yellow , (Menu_GUI.punteggio / 150f) );
							Global.changeColor(temp_color) ;
							Menu_GUI.score.guiText.color = temp_color ;
						} else if(Menu_GUI.punteggio >= 150 && Menu_GUI.punteggio < 300) {
							temp_color = Color.Lerp(Color.yellow , Color.green , (Menu_GUI.punteggio - 150f ) / 150f );
							Global.changeColor(temp_color) ;
							Menu_GUI.score.guiText.color = temp_color ;
						} else if(Menu_GUI.punteggio >= 300 && Menu_GUI.punteggio < 450) {
							temp_color = Color.Lerp(Color.green , Color.cyan , ( Menu_GUI.punteggio - 300f ) / 150f );
							Global.changeColor(temp_color) ;
							Menu_GUI.score.guiText.color = temp_color ;
						} else if(Menu_GUI.punteggio >= 450 && Menu_GUI.punteggio < 600) {
							temp_color = Color.Lerp(Color.cyan , Color.blue , ( Menu_GUI.punteggio - 450f ) / 150f );
							Global.changeColor(temp_color) ;
							Menu_GUI.score.guiText.color = temp_color ;
						} else if(Menu_GUI.punteggio >= 600 && Menu_GUI.punteggio < 750) {
							temp_color = Color.Lerp(Color.blue , Color.magenta , ( Menu_GUI.punteggio - 600f ) / 150f );
							Global.changeColor(temp_color) ;
							Menu_GUI.score.guiText.color = temp_color ;
						} else if(Menu_GUI.punteggio >= 750 && Menu_GUI.punteggio < 900) {							
							temp_color = Color.Lerp(Color.magenta , Color.black , ((Menu_GUI.punteggio - 750f ) / 150f)  );
							// In the last band the tunnel fades to black while the score text
							// fades to white so it stays readable.
							Color temp2 = Color.Lerp(Color.magenta , Color.white , ( Menu_GUI.punteggio - 750f ) / 150f );
							Global.changeColor(temp_color) ;
							Menu_GUI.score.guiText.color = temp2 ;
						}
					}
					
					// bonus web
					if(Global.web) {
						if(Global.hyper_mode) {
							// aumenta il campo visivo fino ad un massimo di 160 gradi
							Player.camera.fieldOfView = ( Player.camera.fieldOfView < 160f ? Player.camera.fieldOfView + 0.33f : 160f ) ;
							// aumenta la velocità fino ad un massimo di 120
							Move.speed = (Move.speed < 120f ? Move.speed + 130f / Move.speed * 0.2f : 120f ) ;
						} else {
							// aumenta il campo visivo fino ad un massimo di 160 gradi
							Player.camera.fieldOfView = ( Player.camera.fieldOfView < 160f ? Player.camera.fieldOfView + 0.46f : 160f ) ;
							// aumenta la velocità fino ad un massimo di 120
							Move.speed = (Move.speed < 120f ? Move.speed + 110f / Move.speed * 0.2f : 120f ) ;
						}		
					} else {
						if(Global.hyper_mode) {
							// aumenta il campo visivo fino ad un massimo di 160 gradi
							Player.camera.fieldOfView = ( Player.camera.fieldOfView < 160f ? Player.camera.fieldOfView + 0.3f : 160f) ;
						
							// aumenta la velocità fino ad un massimo di 105
							Move.speed = (Move.speed < 105f ? Move.speed + 100f / Move.speed * 0.2f : 105f ) ;
						} else {
							// aumenta il campo visivo fino ad un massimo di 160 gradi
							Player.camera.fieldOfView = ( Player.camera.fieldOfView < 160f ? Player.camera.fieldOfView + 0.42f : 160f ) ;
							
							// aumenta la velocità fino ad un massimo di 105
							Move.speed = (Move.speed < 105f ? Move.speed + 80f / Move.speed * 0.2f : 105f ) ;
						}		
					}
				} 
				counter++;
				Menu_GUI.AddScore();
			} else {
				// Outside play or during the start sequence the ring is only moved ahead, with no
				// reset, score or speed change.
				int i = (Global.array_index + 23 - 1) % 23 ;

				Global.array_index = (Global.array_index + 1) % 23 ;

				transform.localPosition = Global.rings[i].transform.localPosition + Vector3.forward * 10 ;
			}
		}
	}
	
	
	// resetta gli altri cubi di un anello del percorso
	// il cubo in posizione 8 sta lontano dalla camera
	public void optimize_ring() {
	 	// Hides every child, then turns cube 8 back on, so an idle ring shows only that cube.
	 	foreach (Transform child in transform) {
            child.gameObject.SetActive(false) ;
    	}
		
		figli[8].gameObject.SetActive(true) ;
	}
		
	/// <summary>
	/// Shows wall cubes 0-7 and hides cube 8. On the first call only the cubes_ok flag is cleared,
	/// so positions are restored from the second call on, after a translation may have moved them.
	/// </summary>
	public void reset_children_positions() {
		for(int i = 0 ; i < 8 ; i++) {
			figli[i].gameObject.SetActive(true) ;
    	}
		
		figli[8].gameObject.SetActive(false) ;
		
		if(!cubes_ok) {
			figli[0].localPosition = new Vector3(-5 , 15 , 0) ;
			figli[1].localPosition = new Vector3(5 , 15 , 0) ;
			figli[2].localPosition = new Vector3(15 , 5 , 0) ;
			figli[3].localPosition = new Vector3(15 , -5 , 0) ;
			figli[4].localPosition = new Vector3(5 , -15 , 0) ;
			figli[5].localPosition = new Vector3(-5 , -15 , 0) ;
			figli[6].localPosition = new Vector3(-15 , -5 , 0) ;
			figli[7].localPosition = new Vector3(-15 , 5 , 0) ;	
		} else {
			cubes_ok = false ;
		}
	}
}
