/*
 * Makes a diagonal step: the ring just behind the current one shifts 10 units along a random
 * diagonal, and a reserve cube is placed inside it near the opposite corner.
 */
using UnityEngine;

public class GradinoAngolo : AbstractObstacle {

	// Use this for initialization
	void Start () {
	
	}

	public override void invoke () {

		// Takes the first inactive reserve cube; if none is free, cubo stays null.
		int scelta = Random.Range(0, 4);
		GameObject cubo = null;
		for(int i = 0; i < numero_cubi_di_riserva; i++){
			if(!cubi_di_riserva[i].activeSelf){
				cubo = cubi_di_riserva[i];
				break;
			}
		}
			
		GameObject g = getRing(0);
		cubo.SetActive(true);
		cubo.transform.parent = g.transform;
		Vector3 direzione = Vector3.zero;
		switch(scelta){
		case(0):
			direzione = new Vector3(1, 1, 0);
			break;
		case(1):
			direzione = new Vector3(-1, 1, 0);
			break;
		case(2):
			direzione = new Vector3(1, -1, 0);
			break;
		case(3):
			direzione = new Vector3(-1, -1, 0);
			break;
		}
		// The cube sits opposite the shift; for scelta 0 the ring moves by (10,10,0) and the cube
		// lands at local (-15,-15,0).
		cubo.transform.localPosition = new Vector3(-direzione.x * 15, -direzione.y * 15, 0);
		g.transform.localPosition = g.transform.localPosition + direzione * 10.0f;
	}
}
