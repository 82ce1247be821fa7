/*
 * Builds a spinning three-cube obstacle from the first three inactive reserve cubes: the first is
 * placed on ring 0 with a Rotation component, and the other two are parented to it so they follow
 * its turning.
 */
using UnityEngine;

public class Rotatore: AbstractObstacle {

	void Start () {
	}

	public override void invoke() {
		GameObject[] cubi = new GameObject[3] ;
		
		int j = 0 ;
		for(int i = 0 ;  i < numero_cubi_di_riserva ; i++) {
			if(!cubi_di_riserva[i].activeSelf) {
				cubi[j] = cubi_di_riserva[i] ;

				cubi[j].SetActive(true) ;
				
				j++ ;
				if(j == 3)
					break ;
			}
		}

		// 2 * x - 1 gives either -1 or 1 at random
		short verso = (short) (Random.Range(0 , 2) * 2 - 1) ;

		// Integer Random.Range excludes its upper bound, so direction is 0 to 3.
		short direction = (short) Random.Range(0 , 4) ;

		GameObject temp_ring = getRing(0) ;

		cubi[0].transform.position = temp_ring.transform.position ;

		cubi[0].AddComponent<Rotation>() ;
		Rotation rr = cubi[0].GetComponent<Rotation>() ;
		rr.speed = 15f ;
		rr.setup(1) ;
		rr.direction = direction ;
		
		cubi[0].transform.parent = temp_ring.transform ;
		rr.verso = verso ;

		cubi[1].transform.parent = cubi[0].transform ;
		cubi[1].transform.localPosition = Vector3.back ;
		cubi[2].transform.parent = cubi[0].transform ;
		cubi[2].transform.localPosition = Vector3.back * 2 ;
	}
}
