/*
 * Makes a step by shifting the ring just behind the current one 10 units up, down, left or right,
 * chosen at random, in its parent's space.
 */
using UnityEngine;

public class Gradino : AbstractObstacle {

	// Use this for initialization
	void Start () {
	
	}
	
	public override void invoke () {
		
		int scelta = Random.Range(0, 4);
		
		Vector3 direzione = Vector3.zero;
		switch(scelta){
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
		g.transform.localPosition = g.transform.localPosition + direzione * 10.0f;
	}
}
