/*
 * Places one pooled reserve cube at a random corner of ring 0, 10 units back along its local z.
 * The cube carries a ZigZag component whose starting direction points toward one of the two
 * neighbouring corners.
 */
using UnityEngine;

public class ZigZagPiece: AbstractObstacle {

	public override void invoke() {
		int direction =  Random.Range(0 , 4) ;

		// verso chooses between the two axes that lead from the chosen corner to an adjacent one:
		// 0 gives the vertical move and 1 the horizontal one.
		int verso = Random.Range(0 ,2) ;

		GameObject temp_ring = getRing(0) ;

		GameObject cubo = null ;
		ZigZag zig_zag = null ;

		// Only the first inactive reserve cube is used; if none is free, cubo and zig_zag stay null
		// and the switch below throws.
		for(int i = 0 ;  i < numero_cubi_di_riserva ; i++) {
			if(!cubi_di_riserva[i].activeSelf) {
				cubo = cubi_di_riserva[i] ;
				
				cubo.SetActive(true) ;
				cubo.transform.parent = temp_ring.transform ;
				// Zeroing the local rotation aligns the cube with the ring, so its local axes
				// match the ring's.
				cubo.transform.localRotation = Quaternion.identity ;
				cubo.AddComponent<ZigZag>() ;
				zig_zag = cubo.GetComponent<ZigZag>() ;
				zig_zag.distance = 10;
				zig_zag.speed = 50;
				zig_zag.setup(9) ;
				break ;
			}
		}
		
		switch(direction) {
			case 0:
				cubo.transform.localPosition = new Vector3(5 , 5 , -10 ) ;
				zig_zag.direction = verso == 0 ? Vector3.down : Vector3.left;
				break ;
			
			case 1: 
				cubo.transform.localPosition = new Vector3(-5 , 5 , -10) ;
				zig_zag.direction = verso == 0 ? Vector3.down : Vector3.right ;
			break ;
			
			case 2: 
				cubo.transform.localPosition = new Vector3(5 , -5 , -10) ;
				zig_zag.direction = verso == 0 ? Vector3.up : Vector3.left ;
				break ;
				
			case 3: 
				cubo.transform.localPosition = new Vector3(-5 , -5 , -10) ;
				zig_zag.direction = verso == 0 ? Vector3.up : Vector3.right ;
				break ;
		}	
	}
}
