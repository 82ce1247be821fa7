/*
 * Slides four ring children in a cross, one per side, each in its side's direction. Children
 * scelta and scelta+4 come from the ring four slots behind the current one, and scelta+2 and
 * scelta+6 from the ring just behind it.
 */
using UnityEngine;

public class Croce : AbstractObstacle {

	// Use this for initialization
	void Start () {
	
	}
	
	public override void invoke () {
	
		int scelta = Random.Range(0, 2);
		// (array_index + 18) % 23 is the same slot getRing(4) returns, and the later + 22 matches
		// getRing(0).
		int indice = (Global.array_index + 18) % 23;
		
		GameObject[] cubi = new GameObject[4];
		Global.rings[indice].GetComponent<Ring>().reset_children_positions();
		cubi[0] = Global.rings[indice].transform.GetChild(scelta).gameObject;
		cubi[2] = Global.rings[indice].transform.GetChild(scelta + 4).gameObject;
		indice = (Global.array_index + 22) % 23;
		Global.rings[indice].GetComponent<Ring>().reset_children_positions();
		cubi[1] = Global.rings[indice].transform.GetChild(scelta + 2).gameObject;
		cubi[3] = Global.rings[indice].transform.GetChild(scelta + 6).gameObject;
		
		for(int i = 0; i < 4; i++){
			cubi[i].AddComponent<LinearTranslation>();
			LinearTranslation lin_trans = cubi[i].GetComponent<LinearTranslation>();
			if(scelta <= 1) lin_trans.direction = Vector3.down;
			else if(scelta <= 3) lin_trans.direction = Vector3.left;
			else if(scelta <= 5) lin_trans.direction = Vector3.up;
			else lin_trans.direction = Vector3.right;
			// Stepping scelta by 2 keeps it equal to the child index each cubi entry came from;
			// with scelta=1 the four cubes move down, left, up and right.
			scelta = (scelta + 2) % 8;
			lin_trans.distance = 10.0f;
			lin_trans.speed = 10.0f;
			lin_trans.setup(6);
		}
	}
}
