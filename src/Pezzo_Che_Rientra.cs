/*
 * Pushes one child on each side of the ring just behind the current one 10 units in that side's
 * direction. Only the chosen child then slides back 10 units; the other three stay displaced.
 */
using UnityEngine;

public class Pezzo_Che_Rientra : AbstractObstacle {
	
	// Use this for initialization
	void Start () {
	
	}
	
	public override void invoke () {

		int scelta = Random.Range(0, 8);
		GameObject g = getRing(0);
		g.GetComponent<Ring>().reset_children_positions();
		GameObject cubo = g.transform.GetChild(scelta).gameObject;
		// The other three sit at the same slot of the remaining side pairs; scelta=3 picks
		// children 3, 5, 7 and 1.
		GameObject cubo2 = g.transform.GetChild((scelta + 2) % 8).gameObject;
		GameObject cubo3 = g.transform.GetChild((scelta + 4) % 8).gameObject;
		GameObject cubo4 = g.transform.GetChild((scelta + 6) % 8).gameObject;
		
		cubo.AddComponent<LinearTranslation>();
		LinearTranslation lin_trans = cubo.GetComponent<LinearTranslation>();
		// Side pairs 0-1, 2-3, 4-5 and 6-7 are pushed down, left, up and right. The moving cube's
		// direction reverses its push, so for scelta 0 it is shifted down and slides up.
		if(scelta <= 1){
			lin_trans.direction = Vector3.up;
			cubo.transform.localPosition += Vector3.down * 10;
			cubo2.transform.localPosition += Vector3.left * 10;
			cubo3.transform.localPosition += Vector3.up * 10;
			cubo4.transform.localPosition += Vector3.right * 10;
		} else if (scelta <= 3){
			lin_trans.direction = Vector3.right;
			cubo.transform.localPosition += Vector3.left * 10;
			cubo2.transform.localPosition += Vector3.up * 10;
			cubo3.transform.localPosition += Vector3.right * 10;
			cubo4.transform.localPosition += Vector3.down * 10;
		} else if (scelta <= 5){
			lin_trans.direction = Vector3.down;
			cubo.transform.localPosition += Vector3.up * 10;
			cubo2.transform.localPosition += Vector3.right * 10;
			cubo3.transform.localPosition += Vector3.down * 10;
			cubo4.transform.localPosition += Vector3.left * 10;
		} else {
			lin_trans.direction = Vector3.left;
			cubo.transform.localPosition += Vector3.right * 10;
			cubo2.transform.localPosition += Vector3.down * 10;
			cubo3.transform.localPosition += Vector3.left * 10;
			cubo4.transform.localPosition += Vector3.up * 10;
		}
		lin_trans.distance = 10.0f;
		lin_trans.speed = 20.0f;
		lin_trans.setup(11);
	}
}
