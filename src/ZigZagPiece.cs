using UnityEngine;

/// <summary>
/// Places one reserve cube in a ring corner that zig-zags along one of the two walls meeting at
/// that corner.
/// </summary>
public class ZigZagPiece: AbstractObstacle {

	public override void invoke() {
		int direction =  Random.Range(0 , 4) ;

		int verso = Random.Range(0 ,2) ;

		GameObject temp_ring = getRing(0) ;

		GameObject temp = null ;
		ZigZag temp2 = null ;

		// Only the first inactive reserve cube is used; if none is free, temp and temp2 stay null
		// and the switch below throws.
		for(int i = 0 ;  i < numero_cubi_di_riserva ; i++) {
			if(!cubi_di_riserva[i].activeSelf) {
				temp = cubi_di_riserva[i] ;
				
				temp.SetActive(true) ;
				temp.transform.parent = temp_ring.transform ;
				// Clears any rotation left from an earlier use so the local direction vectors
				// match the ring's axes.
				temp.transform.localRotation = Quaternion.identity ;
				temp.AddComponent<ZigZag>() ;
				temp2 = temp.GetComponent<ZigZag>() ;
				temp2.distance = 10;
				temp2.speed = 50;
				temp2.setup(9) ;
				break ;
			}
		}
		
		switch(direction) {
			case 0:
				// The corner's signs choose the allowed moves: from (5,5) the cube can go down or
				// left, staying inside the tunnel.
				temp.transform.localPosition = new Vector3(5 , 5 , -10 ) ;
				temp2.direction = ( verso == 0 ? Vector3.down : temp2.direction = Vector3.left);
				break ;
			
			case 1: 
				temp.transform.localPosition = new Vector3(-5 , 5 , -10) ;
				temp2.direction = ( verso == 0 ? Vector3.down : temp2.direction = Vector3.right) ;
			break ;
			
			case 2: 
				temp.transform.localPosition = new Vector3(5 , -5 , -10) ;
				temp2.direction = ( verso == 0 ? Vector3.up : temp2.direction = Vector3.left) ;
				break ;
				
			case 3: 
				temp.transform.localPosition = new Vector3(-5 , -5 , -10) ;
				temp2.direction = ( verso == 0 ? Vector3.up : temp2.direction = Vector3.right) ;
				break ;
		}	
	}
}
