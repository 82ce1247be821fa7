/*
 * On rings 1 and 0, reactivates the pair of cubes on one random side and gives each a
 * LinearTranslation, moving down, left, up or right for sides 0 to 3.
 */
using UnityEngine;

public class Scaletta: AbstractObstacle {

	void Start () {
	}

	public override void invoke() {		
		GameObject[] cubi = new GameObject[2];

		// choose a random direction
		int direzione = Random.Range(0 , 4) ;

		// it shoots at the first and at the second ring with the same direction
		for(int i = 0 ; i < 2 ; i++) {
			GameObject temp_ring = getRing(1 - i) ;
			temp_ring.GetComponent<Ring>().reset_children_positions() ;
			
			for(int j = 0 ; j < 2 ; j++) {
				cubi[j] = temp_ring.transform.GetChild(j + 2 * direzione).gameObject ;
				cubi[j].AddComponent<LinearTranslation>(); 
				LinearTranslation lin_trans = cubi[j].GetComponent<LinearTranslation>() ;
				
				if(direzione == 0) {
					lin_trans.direction = Vector3.down ;
				} else if(direzione == 1) {
					lin_trans.direction = Vector3.left ;
				} else if(direzione == 2) {
					lin_trans.direction = Vector3.up ;
				} else {
					lin_trans.direction = Vector3.right ;
				}
				
				// i is 0 for ring 1 and 1 for ring 0, so ring 1's pair moves 5 units at speed 5
				// and ring 0's pair moves 10 at speed 10.
				lin_trans.distance = 10f * (i + 1) / 2f ;
				lin_trans.speed = 10f * (i + 1) / 2f;

				lin_trans.setup(10);
			}
		}
	}
}
