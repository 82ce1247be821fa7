using UnityEngine;

public class Pezzi_Che_Rientrano : AbstractObstacle {
	
	// Use this for initialization
	void Start () {
	
	}
	
	public override void invoke () {

		// Children come two per side (down, left, up, right); scelta + 2, + 4, + 6 modulo 8 pick
		// one cube from each of the other sides.
		int scelta = Random.Range(0, 8);
		
		GameObject g = getRing(0);
		
		g.GetComponent<Ring>().reset_children_positions();
		
		GameObject[] rings = new GameObject[2];
		rings[0] = g.transform.GetChild(scelta).gameObject;
		rings[1] = g.transform.GetChild((scelta + 2) % 8).gameObject;
		GameObject r2 = g.transform.GetChild((scelta + 4) % 8).gameObject;
		GameObject r3 = g.transform.GetChild((scelta + 6) % 8).gameObject;
		
		LinearTranslation[] lin_trans = new LinearTranslation[2];
		
		// Both moving cubes travel 10 units at speed 20.
		for(int i = 0; i < 2; i++){
			rings[i].AddComponent<LinearTranslation>();
			lin_trans[i] = rings[i].GetComponent<LinearTranslation>();
			lin_trans[i].distance = 10.0f;
			lin_trans[i].speed = 20.0f;
			lin_trans[i].setup(11);
		}
		
		// Each case displaces all four chosen cubes 10 units along their sides; the two moving
		// ones start 10 out of place and slide back, the other two stay out of place.
		if(scelta <= 1){
			rings[0].transform.localPosition += Vector3.down * 10;
			lin_trans[0].direction = Vector3.up;
			rings[1].transform.localPosition += Vector3.left * 10;
			lin_trans[1].direction = Vector3.right;
			r2.transform.localPosition += Vector3.up * 10;
			r3.transform.localPosition += Vector3.right * 10;
		} else if (scelta <= 3){
			rings[0].transform.localPosition += Vector3.left * 10;
			lin_trans[0].direction = Vector3.right;
			rings[1].transform.localPosition += Vector3.up * 10;
			lin_trans[1].direction = Vector3.down;
			r2.transform.localPosition += Vector3.right * 10;
			r3.transform.localPosition += Vector3.down * 10;
		} else if (scelta <= 5){
			rings[0].transform.localPosition += Vector3.up * 10;
			lin_trans[0].direction = Vector3.down;
			rings[1].transform.localPosition += Vector3.right * 10;
			lin_trans[1].direction = Vector3.left;
			r2.transform.localPosition += Vector3.down * 10;
			r3.transform.localPosition += Vector3.left * 10;
		} else {
			rings[0].transform.localPosition += Vector3.right * 10;
			lin_trans[0].direction = Vector3.left;
			rings[1].transform.localPosition += Vector3.down * 10;
			lin_trans[1].direction = Vector3.up;
			r2.transform.localPosition += Vector3.left * 10;
			r3.transform.localPosition += Vector3.up * 10;
		}
				
	}
}
