/*
 * Starts a curve: picks an axis direction, stores it in Global with a length of 5, and shifts the
 * two rings behind the current one toward it.
 */
using UnityEngine;

public class Curva : AbstractObstacle {
	
	// Use this for initialization
	private void Start () {
	
	}
	
	public override void invoke () {

		int scelta = Random.Range(0, 4);
		Global.lunghezza_curva = 5;
		switch(scelta){
		case(0):
			Global.direzione_curva = Vector3.down;
			break;
		case(1):
			Global.direzione_curva = Vector3.left;
			break;
		case(2):
			Global.direzione_curva = Vector3.up;
			break;
		case(3):
			Global.direzione_curva = Vector3.right;
			break;
		}
		// (2 - i) * 9 moves getRing(0) by 18 units and getRing(1) by 9, in world space.
		for(int i = 0; i < 2; i++)
			getRing(i).transform.position = getRing(i).transform.position + (Global.direzione_curva * (2 - i) * 9f);
	}
}
