/*
 * Fires a fast three-cube projectile, built from reserve cubes, from one of four sides of the ring
 * just behind the current one.
 */
using UnityEngine;

public class Proiettile_Veloce : AbstractObstacle {
	
	// Use this for initialization
	void Start () {
	
	}
	
	public override void invoke () {
			
		GameObject g = getRing(0);
		GameObject[] cubi = new GameObject[3];
		int cont = 0;
		
		// Takes three free reserve cubes; cubi[0] is the moving body and the other two ride it as
		// children.
		for(int i = 0; i < numero_cubi_di_riserva; i++){
			if(!cubi_di_riserva[i].activeSelf){
				cubi[cont] = cubi_di_riserva[i];
				cubi[cont].SetActive(true);
				cont = cont + 1;
				if(cont == 3) break;
			}
		}
				
		// Only cubi[0] gets a Projectile, at speed 80. It is attached to the ring before its local
		// position is set, so the positions below are in the ring's space.
		cubi[0].AddComponent<Projectile>();
		cubi[0].transform.parent = g.transform;
		Projectile p = cubi[0].GetComponent<Projectile>();
		p.speed = 80;
		p.setup(7);
		
		cubi[1].transform.parent = cubi[0].transform;
		cubi[2].transform.parent = cubi[0].transform;
		
		int k = Random.Range(0, 4);
		switch (k) {
		// Cases 0 and 2 put the body 5 units above or below centre with the riders spread on x.
		// Cases 1 and 3 put it 5 units right or left with the riders spread on y. The riders sit 1
		// unit along z.
		case(0):
			cubi[0].transform.localPosition = new Vector3(0, 5, 0);
			cubi[1].transform.localPosition = new Vector3(-0.5f, 0, 1);
			cubi[2].transform.localPosition = new Vector3( 0.5f, 0, 1);
			break;
		case(1):
			cubi[0].transform.localPosition = new Vector3(5, 0, 0);
			cubi[1].transform.localPosition = new Vector3(0, 0.5f, 1);
			cubi[2].transform.localPosition = new Vector3(0, -0.5f, 1);
			break;
		case(2):
			cubi[0].transform.localPosition = new Vector3(0, -5, 0);
			cubi[1].transform.localPosition = new Vector3(-0.5f, 0, 1);
			cubi[2].transform.localPosition = new Vector3( 0.5f, 0, 1);
			break;
		case(3):
			cubi[0].transform.localPosition = new Vector3(-5, 0, 0);
			cubi[1].transform.localPosition = new Vector3(0, 0.5f, 1);
			cubi[2].transform.localPosition = new Vector3(0, -0.5f, 1);
			break;
		}
		
	}
}
