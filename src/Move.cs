/*
 * Steers the player along the rings and ends the run. Each frame Update reads the centre of the
 * ring at Global.array_index and kills the player if they are too far from it. It then adds
 * steering from the chosen input scheme and forward speed, and clamps to the square around the
 * ring. A trigger contact or leaving the square calls Morte, which sets morte so later frames are
 * ignored. Morte then starts death_anim_0, which flashes the shaders, shows an ad, hands over to
 * Menu_GUI and saves stats.
 */
using UnityEngine;
using System.Collections;

public class Move : MonoBehaviour {

	public static Vector2 accelerometer_origin;
	public static bool morte;
	public static bool play;
	public static bool volume_status;
	public static bool write_channel;
	public static float speed = 0;

	private Vector3 start_dragging_position;
	/// <summary>
	/// Drag thresholds in pixels, scaled to screen density: 10 and 15 at 190 dpi, 20 and 30 at 380
	/// dpi.
	/// </summary>
	private int base_dpi;
	private int offset_dpi;
	private Vector3 movement;
	private float bordoX;
	private float bordoXBasso;
	private float bordoXAlto;
	private float bordoY;
	private float bordoYBasso;
	private float bordoYAlto;
	private int limite = 7;
	private int smooth = 25;

	void Start () {
		base_dpi = (int)(10f * Screen.dpi / 190f);
		offset_dpi = (int)(5f * Screen.dpi / 190f) + base_dpi;
		if(!play){
			Global.current_track = TRACK.NONE;
			speed = 5f;
		}
		volume_status = SecurePlayerPrefs.GetInt(Keys.volume) != 0;
	}

	void Update () {
		if(morte) return;

		bordoX = Global.rings[Global.array_index].transform.position.x;
		bordoY = Global.rings[Global.array_index].transform.position.y;
		// The previous frame clamped to within limite, so failing this check means the ring at
		// array_index moved or changed since then.
		if(Mathf.Abs(bordoX - transform.position.x) > limite + 0.1f || Mathf.Abs(bordoY - transform.position.y) > limite + 0.1f)
			Morte();

		movement = Vector3.zero;
		if(play || Menu_GUI.starting){
			// Scheme 0 uses the arrow keys on web and touch drag otherwise; scheme 1 uses WASD or
			// tilt; scheme 2 uses mixed input off web and gives no steering on web.
			switch(Menu_GUI.input_system){
			case(0):
				if(Global.web) arrows_input();
				else touch_input();
				break;
			case(1):
				if(Global.web) wasd_input();
				else tilt_input();
				break;
			case(2):
				if(!Global.web) mixed_input();
				break;
			}
		}

		float velocita_input = Global.web ? 110 : 80;
		// Steering is a per-second velocity: holding the right arrow on web with a deltaTime of
		// 0.02 moves 110 * 0.02 = 2.2 units sideways.
		movement = transform.position + (movement * velocita_input + Vector3.forward * speed) * Time.deltaTime;
		movement.x = Mathf.Clamp(movement.x, bordoX - limite, bordoX + limite);
		movement.y = Mathf.Clamp(movement.y, bordoY - limite, bordoY + limite);
		transform.position = movement;
	}

	/// <summary>
	/// Any trigger contact while alive and not rotating is fatal. Cubes tagged temp_cubes are
	/// deactivated so obstacles can take them from the pool again, and a cube tagged cubes resets
	/// its ring's children.
	/// </summary>
	void OnTriggerEnter(Collider c){
		if(morte || Global.is_rotating) return;

		if(c.gameObject.tag == "temp_cubes")
			c.gameObject.SetActive(false);
		else if(c.gameObject.tag == "cubes")
			c.transform.parent.gameObject.GetComponent<Ring>().reset_children_positions();
		Morte();
	}

	private void Morte(){
		if(Global.is_rotating) return;
		morte = true;
		play = false;
		Menu_GUI.manage_pre_death();
		StartCoroutine("death_anim_0");
	}

	/// <summary>
	/// Ten steps of 0.1 s alternate _Power between 1.3 and 0.3, about a second of flashing, before
	/// the ad, the menu hand-off and the stat update.
	/// </summary>
	public IEnumerator death_anim_0(){
		transform.position += Vector3.back * 4f;
		camera.fieldOfView = 60f;
		Global.changeColor(Color.black);
		for(int i = 0; i < 10; i++){
			Global.m.SetFloat("_Power", i % 2 + 0.3f);
			Global.m2.SetFloat("_Power", i % 2 + 0.3f);
			yield return new WaitForSeconds(0.1f);
		}
		Global.m.SetFloat("_Power", 0.3f);
		Global.m2.SetFloat("_Power", 0.3f);
		Ad_Mob.ShowRevInterstitial(Menu_GUI.punteggio / 100);
		GameObject.Find("GUI").GetComponent<Menu_GUI>().manage_death();
		Achievement_Update();
	}

	/// <summary>
	/// Raises the stored best only when it is beaten, adds one death and the run's score to the
	/// totals, then runs the trophy checks before WriteChannel.
	/// </summary>
	private void Achievement_Update(){
		if(Menu_GUI.punteggio > SecurePlayerPrefs.GetInt(Menu_GUI.whichScore))
			SecurePlayerPrefs.SetInt(Menu_GUI.whichScore, Menu_GUI.punteggio);
		SecurePlayerPrefs.SetInt(Keys.morti, SecurePlayerPrefs.GetInt(Keys.morti) + 1);
		SecurePlayerPrefs.SetInt(Keys.passi, SecurePlayerPrefs.GetInt(Keys.passi) + Menu_GUI.punteggio);
		Trophies_And_Leaderboard.specificTrophies();
		Trophies_And_Leaderboard.generalTrophies();
		SecurePlayerPrefs.WriteChannel();
		Debug.Log("Punteggio: " + Menu_GUI.punteggio + " Saved = " + SecurePlayerPrefs.GetInt(Menu_GUI.whichScore));
	}

	private void touch_input(){
		if(!Input.GetMouseButton(0)) return;

		Vector3 mouse = Input.mousePosition;
		if(Input.GetMouseButtonDown(0)){
			start_dragging_position = mouse;
			return;
		}

		// Past base_dpi, the reference is placed offset_dpi behind the finger, so holding still
		// keeps moving. With values of 10 and 15, a drag from 100 to 111 sets the reference to 96,
		// and motion continues until the finger is back below 106.
		if(Mathf.Abs(mouse.x - start_dragging_position.x) > base_dpi){
			Vector3 dir = mouse.x > start_dragging_position.x ? Vector3.right : Vector3.left;
			movement += dir;
			// A mostly horizontal drag, over three times the vertical distance, also resets the
			// reference y to the finger, so vertical drift made during it is dropped.
			bool orizzontale = Mathf.Abs(mouse.x - start_dragging_position.x) > 3f * Mathf.Abs(mouse.y - start_dragging_position.y);
			Vector3 rif = orizzontale ? mouse : start_dragging_position;
			start_dragging_position = new Vector3(mouse.x - dir.x * offset_dpi, rif.y, rif.z);
		}

		if(Mathf.Abs(mouse.y - start_dragging_position.y) > base_dpi){
			Vector3 dir = mouse.y > start_dragging_position.y ? Vector3.up : Vector3.down;
			movement += dir;
			bool verticale = Mathf.Abs(mouse.y - start_dragging_position.y) > 3f * Mathf.Abs(mouse.x - start_dragging_position.x);
			Vector3 rif = verticale ? mouse : start_dragging_position;
			start_dragging_position = new Vector3(rif.x, mouse.y - dir.y * offset_dpi, rif.z);
		}
	}

	/// <summary>
	/// Lerp clamps its factor to 0..1, so the result is the signed deviation times smooth, capped
	/// at ±1; a reading 0.02 above the origin gives 0.5.
	/// </summary>
	private float asse(float valore, float origine){
		if(valore > origine)
			return Mathf.Lerp(0f, 1f, (valore - origine) * smooth);
		return Mathf.Lerp(0f, -1f, (origine - valore) * smooth);
	}

	private void tilt_input(){
		float a = asse(Input.acceleration.x, accelerometer_origin.x);
		float b = asse(Input.acceleration.y, accelerometer_origin.y);
		movement = new Vector3(a, b, 0f);
	}

	private void mixed_input(){
		float a = 0f;
		if(Input.GetMouseButton(0)){
			if(Input.mousePosition.x > Screen.width / 2) a = 1f;
			if(Input.mousePosition.x < Screen.width / 2) a = -1f;
		}
		float b = asse(Input.acceleration.y, accelerometer_origin.y);
		movement = new Vector3(a, b, 0f);
	}

	private void arrows_input(){
		if(Input.GetKey(KeyCode.UpArrow)) movement += Vector3.up;
		if(Input.GetKey(KeyCode.DownArrow)) movement += Vector3.down;
		if(Input.GetKey(KeyCode.RightArrow)) movement += Vector3.right;
		if(Input.GetKey(KeyCode.LeftArrow)) movement += Vector3.left;
	}

	private void wasd_input(){
		if(Input.GetKey(KeyCode.W)) movement += Vector3.up;
		if(Input.GetKey(KeyCode.S)) movement += Vector3.down;
		if(Input.GetKey(KeyCode.D)) movement += Vector3.right;
		if(Input.GetKey(KeyCode.A)) movement += Vector3.left;
	}
}
