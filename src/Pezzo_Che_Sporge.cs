/*
 * Resets the ring just behind the current one and slides one random child 10 units in its side's
 * direction at speed 10.
 */
using UnityEngine;

public class Pezzo_Che_Sporge : AbstractObstacle {
	
	// Use this for initialization
	void Start () {
	
	}
	
	public override void invoke () {

		int scelta = Random.Range(0, 8);
		
		GameObject g = getRing(0);
		
		g.GetComponent<Ring>().reset_children_positions();
		
		GameObject cubo = g.transform.GetChild(scelta).gameObject;
		
		cubo.AddComponent<LinearTranslation>();
		LinearTranslation lin_trans = cubo.GetComponent<LinearTranslation>();
		// Children pair by side: 0-1 move down, 2-3 left, 4-5 up and 6-7 right.
		if(scelta <= 1)
			lin_trans.direction = Vector3.down;
		else if (scelta <= 3)
			lin_trans.direction = Vector3.left;
		else if (scelta <= 5)
			lin_trans.direction = Vector3.up;
		else lin_trans.direction = Vector3.right;
		lin_trans.distance = 10.0f;
		lin_trans.speed = 10.0f;
		lin_trans.setup(11);
	}
}
