/*
 * Obstacle base: setUp must run before any invoke that draws from the shared reserve pool, and
 * getRing(i) returns the ring i+1 slots behind Global.array_index among 23.
 */
using UnityEngine;

public abstract class AbstractObstacle : MonoBehaviour {
	
	protected static int numero_cubi_di_riserva;
	protected static GameObject[] cubi_di_riserva; 
	
	public static void setUp(GameObject[] c){
		cubi_di_riserva = c;
		numero_cubi_di_riserva = 16;
	}
	
	public GameObject getRing(int i){
		int k = ((Global.array_index + (22 - i)) % 23);
		return Global.rings[k];
	}
	
	public abstract void invoke ();
}
