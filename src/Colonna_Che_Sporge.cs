/*
 * Slides two children of the ring just behind the current one 10 units in a random axis direction.
 * The side index d, from 0 to 3, fixes both the direction and the two children.
 */
using UnityEngine;

public class Colonna_Che_Sporge : AbstractObstacle {

	// Use this for initialization
	void Start () {
	
	}
	
	public override void invoke () {

		int d = Random.Range(0, 4);
		Vector3 direzione = Vector3.zero;
		
		switch(d){
		case(0):
			direzione = Vector3.down;
			break;
		case(1):
			direzione = Vector3.left;
			break;
		case(2):
			direzione = Vector3.up;
			break;
		case(3):
			direzione = Vector3.right;
			break;
		}
		
		GameObject g = getRing(0);
		g.GetComponent<Ring>().reset_children_positions();
		GameObject[] cubi = new GameObject[2];
		
		for(int zz = 0; zz < 2; zz++){
			// Children come in pairs per side, so d*2 and d*2+1 select one side's pair; for d=2
			// this is children 4 and 5, moving up.
			cubi[zz] = g.transform.GetChild(d * 2 + zz).gameObject;
			cubi[zz].AddComponent<LinearTranslation>();
			LinearTranslation lin_trans = cubi[zz].GetComponent<LinearTranslation>();
			lin_trans.direction = direzione;
			lin_trans.distance = 10.0f;
			lin_trans.speed = 10.0f;
			lin_trans.setup(11);
			
		}
	}
}
