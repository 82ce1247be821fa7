using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// MAELSTROM tracks: turns the whole tunnel about the axis of travel through the ring the ball is
/// in. A rotation is a quarter turn within about three ring steps, a maelstrom a spin of four to
/// eight quarter turns within about eight. Turns end on whole quarter turns, because Move keeps
/// the ball in a square aligned with the world's axes.
/// </summary>
public class TunnelRotation : MonoBehaviour {

	private class Giro {
		public int attesa;
		public int quarti;
		public int passi;
		public bool maelstrom;
	}

	private List<Giro> coda = new List<Giro>();
	private Giro giro = null;
	private int ultimo_indice;
	private Vector3 perno;
	private Vector3 posizione_iniziale;
	private int quarti_fatti = 0;
	private float angolo;
	private float angolo_finale;
	private float velocita;

	private static Color[] colori = { Color.red, Color.yellow, Color.green, Color.cyan, Color.blue, Color.magenta };

	// n is the reserve count that the Tunnel hands on; the turns carry the reserve cubes with the
	// rings, so they need no count of them: ring steps are counted from here
	public void setup(int n) {
		ultimo_indice = Global.array_index;
	}

	public void addRotationInQueue(int d) {
		coda.Add(new Giro { attesa = d, quarti = verso(), passi = 3 });
	}

	public void maelstrom(int d) {
		coda.Add(new Giro { attesa = d, quarti = verso() * Random.Range(4, 9), passi = 8, maelstrom = true });
	}

	public bool canMaelstromGo() {
		return giro == null && coda.Count == 0;
	}

	public static Color randomColor() {
		return colori[Random.Range(0, colori.Length)];
	}

	private static int verso() {
		return Random.Range(0, 2) * 2 - 1;
	}

	void Update() {
		// one ring step each time Ring moves the oldest ring ahead
		int passi = (Global.array_index - ultimo_indice + 23) % 23;
		ultimo_indice = Global.array_index;
		if(Move.morte)
			return;
		foreach(Giro g in coda)
			g.attesa -= passi;
		if(giro == null && coda.Count > 0 && coda[0].attesa <= 0) {
			inizia(coda[0]);
			coda.RemoveAt(0);
		}
		if(giro != null)
			gira(Time.deltaTime);
	}

	private void inizia(Giro g) {
		giro = g;
		perno = Global.rings[Global.array_index].transform.position;
		posizione_iniziale = transform.position;
		angolo = 0;
		angolo_finale = 90f * Mathf.Abs(g.quarti);
		velocita = angolo_finale * Move.speed / (g.passi * 10f);
		Global.is_rotating = true;
		if(g.maelstrom)
			Menu_GUI.maelstrom_counter++;
		else
			Menu_GUI.rotazioni++;
	}

	private void gira(float dt) {
		angolo = Mathf.Min(angolo + velocita * dt, angolo_finale);
		float segno = giro.quarti > 0 ? 1f : -1f;
		Quaternion r = Quaternion.AngleAxis(segno * angolo, Vector3.forward);
		if(angolo >= angolo_finale) {
			// the last step lands exactly on the quarter turn: r is already the whole turn
			quarti_fatti = ((quarti_fatti + giro.quarti) % 4 + 4) % 4;
			transform.rotation = Quaternion.AngleAxis(90f * quarti_fatti, Vector3.forward);
			giro = null;
			Global.is_rotating = false;
		} else {
			transform.rotation = Quaternion.AngleAxis(segno * angolo + 90f * quarti_fatti, Vector3.forward);
		}
		transform.position = perno + r * (posizione_iniziale - perno);
	}
}
