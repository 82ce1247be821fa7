using UnityEngine;

public class Proiettili_Lenti : AbstractObstacle {
		
	// Use this for initialization
	void Start () {
	
	}
	
	public override void invoke () {

		GameObject g = getRing(0);
		// Projectiles start 90 units ahead of the newest ring, one per corner of a 10×10 square.
		int dist = 90;

		GameObject[] rings = new GameObject[4];
		int cont = 0;
		
		for(int i = 0; i < numero_cubi_di_riserva; i++){
			if(!cubi_di_riserva[i].activeSelf){
				rings[cont] = cubi_di_riserva[i];
				cont = cont + 1;
				if(cont == 4) break;
			}
		}
		Vector3 pos = g.transform.position;
		int scelta = Random.Range(0, 2);
		rings[scelta].transform.position = pos + new Vector3(-5, 5, dist);
		rings[1 - scelta].transform.position = pos + new Vector3(5, 5, dist);
		scelta = Random.Range(0, 2);
		rings[2 + scelta].transform.position = pos + new Vector3(5, -5, dist);
		rings[3 - scelta].transform.position = pos + new Vector3(-5, -5, dist);
		
		// Optional swaps between the top and bottom pairs randomise the corner order.
		if(Random.Range(0, 2) == 1){
			Vector3 temp = rings[0].transform.position;
			rings[0].transform.position = rings[2].transform.position;
			rings[2].transform.position = temp;
		}
		if(Random.Range(0, 2) == 1){
			Vector3 temp = rings[1].transform.position;
			rings[1].transform.position = rings[3].transform.position;
			rings[3].transform.position = temp;
		}
		
		// Each cube is staggered 30 units further ahead than the previous, so they arrive one
		// after another.
		for(int i = 0; i < 4; i++){
			rings[i].SetActive(true);
			rings[i].transform.position += Vector3.forward * 30 * i;
		} 
		
		// Only rings[3] moves; the others are parented to it and follow.
		rings[3].AddComponent<Projectile>();
		Projectile p = rings[3].GetComponent<Projectile>();
		p.speed = 50;
		p.setup(1);
		for(int i = 0; i < 3; i++)
			rings[i].transform.parent = rings[3].transform;
	}
}
