/*
 * Sends a slow train of four reserve cubes from 90 units ahead of the ring just behind the current
 * one. They occupy the four corners in shuffled order, spaced 30 units apart in z.
 */
using UnityEngine;

public class Proiettili_Lenti : AbstractObstacle {
		
	// Use this for initialization
	void Start () {
	
	}
	
	public override void invoke () {

		GameObject g = getRing(0);
		int dist = 90;

		GameObject[] cubi = new GameObject[4];
		int cont = 0;
		
		for(int i = 0; i < numero_cubi_di_riserva; i++){
			if(!cubi_di_riserva[i].activeSelf){
				cubi[cont] = cubi_di_riserva[i];
				cont = cont + 1;
				if(cont == 4) break;
			}
		}
		Vector3 pos = g.transform.position;
		int scelta = Random.Range(0, 2);
		// scelta picks which of cubi[0] and cubi[1] takes the top-left corner, and the next draw
		// does the same for the bottom pair. The random swaps below can then exchange top and
		// bottom.
		cubi[scelta].transform.position = pos + new Vector3(-5, 5, dist);
		cubi[1 - scelta].transform.position = pos + new Vector3(5, 5, dist);
		scelta = Random.Range(0, 2);
		cubi[2 + scelta].transform.position = pos + new Vector3(5, -5, dist);
		cubi[3 - scelta].transform.position = pos + new Vector3(-5, -5, dist);
		
		if(Random.Range(0, 2) == 1){
			Vector3 temp = cubi[0].transform.position;
			cubi[0].transform.position = cubi[2].transform.position;
			cubi[2].transform.position = temp;
		}
		if(Random.Range(0, 2) == 1){
			Vector3 temp = cubi[1].transform.position;
			cubi[1].transform.position = cubi[3].transform.position;
			cubi[3].transform.position = temp;
		}
		
		for(int i = 0; i < 4; i++){
			cubi[i].SetActive(true);
			// With the ring at z=0, the cubes end at z 90, 120, 150 and 180.
			cubi[i].transform.position += Vector3.forward * 30 * i;
		} 
		
		// Only cubi[3] moves; the others are parented to it and follow.
		cubi[3].AddComponent<Projectile>();
		Projectile p = cubi[3].GetComponent<Projectile>();
		p.speed = 50;
		p.setup(1);
		// Assigning transform.parent keeps world positions, so the staggered placement above is
		// preserved.
		for(int i = 0; i < 3; i++)
			cubi[i].transform.parent = cubi[3].transform;
	}
}
