using UnityEngine;

/// <summary>
/// Slides two adjacent wall cubes of the same side on rings 1 and 0, so the pair forms a staircase.
/// </summary>
public class Scaletta: AbstractObstacle {

	void Start () {
	}

	public override void invoke() {		
		GameObject[] temp = new GameObject[2];

		// choose a random direction
		int direzione = Random.Range(0 , 4) ;

		// it shoots at the first and at the second ring with the same direction
		for(int i = 0 ; i < 2 ; i++) {
			GameObject temp_ring = getRing(1 - i) ;
			// Reactivates children 0-7 and restores their layout before picking two of them to
			// move.
			temp_ring.GetComponent<Ring>().reset_children_positions() ;
			
			for(int j = 0 ; j < 2 ; j++) {
				// Children 2*direzione and 2*direzione+1 are the pair on one side, e.g. direzione
				// 2 picks children 4 and 5.
				temp[j] = temp_ring.transform.GetChild(j + 2 * direzione).gameObject ;
				temp[j].AddComponent<LinearTranslation>(); 
				LinearTranslation r = temp[j].GetComponent<LinearTranslation>() ;
				
				if(direzione == 0) {
					r.direction = Vector3.down ;
				} else if(direzione == 1) {
					r.direction = Vector3.left ;
				} else if(direzione == 2) {
					r.direction = Vector3.up ;
				} else {
					r.direction = Vector3.right ;
				}
				
				// Ring 1 (i=0) moves 5 at speed 5, ring 0 (i=1) moves 10 at speed 10, giving two
				// steps.
				r.distance = 10f * (i + 1) / 2f ;
				r.speed = 10f * (i + 1) / 2f;

				r.setup(10);
			}
		}
	}
}
