/*
 * Picks one child per side of the ring just behind the current one, each at the same slot within
 * its side pair, and pushes each 10 units in its side's direction. The first two, on neighbouring
 * sides, get a LinearTranslation that slides them 10 units back. The other two stay displaced.
 */
using UnityEngine;

public class Pezzi_Che_Rientrano : AbstractObstacle {
	
	// Use this for initialization
	void Start () {
	
	}
	
	public override void invoke () {

		int scelta = Random.Range(0, 8);
		
		GameObject g = getRing(0);
		
		g.GetComponent<Ring>().reset_children_positions();
		
		GameObject[] cubi = new GameObject[2];
		cubi[0] = g.transform.GetChild(scelta).gameObject;
		// Children run in side pairs 0-1, 2-3, 4-5 and 6-7, so adding 2, 4 and 6 modulo 8 lands on
		// the other three sides; scelta=7 gives children 7, 1, 3 and 5.
		cubi[1] = g.transform.GetChild((scelta + 2) % 8).gameObject;
		GameObject cubo2 = g.transform.GetChild((scelta + 4) % 8).gameObject;
		GameObject cubo3 = g.transform.GetChild((scelta + 6) % 8).gameObject;
		
		LinearTranslation[] lin_trans = new LinearTranslation[2];
		
		for(int i = 0; i < 2; i++){
			cubi[i].AddComponent<LinearTranslation>();
			lin_trans[i] = cubi[i].GetComponent<LinearTranslation>();
			lin_trans[i].distance = 10.0f;
			lin_trans[i].speed = 20.0f;
			lin_trans[i].setup(11);
		}
		
		// Each branch starts with scelta's side and pushes sides 0-1 down, 2-3 left, 4-5 up and
		// 6-7 right; the two moving cubes slide the reverse way.
		if(scelta <= 1){
			cubi[0].transform.localPosition += Vector3.down * 10;
			lin_trans[0].direction = Vector3.up;
			cubi[1].transform.localPosition += Vector3.left * 10;
			lin_trans[1].direction = Vector3.right;
			cubo2.transform.localPosition += Vector3.up * 10;
			cubo3.transform.localPosition += Vector3.right * 10;
		} else if (scelta <= 3){
			cubi[0].transform.localPosition += Vector3.left * 10;
			lin_trans[0].direction = Vector3.right;
			cubi[1].transform.localPosition += Vector3.up * 10;
			lin_trans[1].direction = Vector3.down;
			cubo2.transform.localPosition += Vector3.right * 10;
			cubo3.transform.localPosition += Vector3.down * 10;
		} else if (scelta <= 5){
			cubi[0].transform.localPosition += Vector3.up * 10;
			lin_trans[0].direction = Vector3.down;
			cubi[1].transform.localPosition += Vector3.right * 10;
			lin_trans[1].direction = Vector3.left;
			cubo2.transform.localPosition += Vector3.down * 10;
			cubo3.transform.localPosition += Vector3.left * 10;
		} else {
			cubi[0].transform.localPosition += Vector3.right * 10;
			lin_trans[0].direction = Vector3.left;
			cubi[1].transform.localPosition += Vector3.down * 10;
			lin_trans[1].direction = Vector3.up;
			cubo2.transform.localPosition += Vector3.left * 10;
			cubo3.transform.localPosition += Vector3.up * 10;
		}
				
	}
}
