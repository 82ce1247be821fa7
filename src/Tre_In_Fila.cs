/*
 * Launches a line of three pooled reserve cubes as one Projectile from a random corner ahead on
 * ring 0; the lead cube carries the component and the other two ride behind it.
 */
using UnityEngine;

public class Tre_In_Fila: AbstractObstacle {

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
		
		cubi[0].transform.parent = getRing(0).transform ;

		// Values 0 to 3 pick the corners (5,5), (5,-5), (-5,-5) and (-5,5), each 40 units along
		// ring 0's local z.
		int direction = Random.Range(0 , 4) ;

		// Depending on the randomly choosen direction change the
		// offset of the aggregate of three cubes
		switch(direction) {
			case 0:
				cubi[0].transform.localPosition = new Vector3(5 , 5 , 40) ;
				break ;
			case 1: 
				cubi[0].transform.localPosition = new Vector3(5 , -5 , 40) ;
				break ;
			case 2: 
				cubi[0].transform.localPosition = new Vector3(-5 , -5 , 40) ;
				break ;
			case 3: 
				cubi[0].transform.localPosition = new Vector3(-5 , 5 , 40) ;
				break ;
		}
		
		cubi[0].AddComponent<Projectile>() ;
		Projectile p = cubi[0].GetComponent<Projectile>() ;
		p.speed = 80 ;
		p.setup(7);

		cubi[1].transform.parent = cubi[0].transform ;
		cubi[2].transform.parent = cubi[0].transform ;
		// Offsets of 2 and 4 units back in the lead cube's local space line the cubes up behind
		// it.
		cubi[1].transform.localPosition = Vector3.back * 2  ;
		cubi[2].transform.localPosition = Vector3.back * 4 ;
		
	}
}
