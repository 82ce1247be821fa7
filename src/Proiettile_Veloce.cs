using UnityEngine;

public class Proiettile_Veloce : AbstractObstacle {
	
	// Use this for initialization
	void Start () {
	
	}
	
	public override void invoke () {
			
		GameObject g = getRing(0);
		GameObject[] rings = new GameObject[3];
		int cont = 0;
		
		// Takes three free reserve cubes; rings[0] is the moving body and the other two ride it as
		// children.
		for(int i = 0; i < numero_cubi_di_riserva; i++){
			if(!cubi_di_riserva[i].activeSelf){
				rings[cont] = cubi_di_riserva[i];
				rings[cont].SetActive(true);
				cont = cont + 1;
				if(cont == 3) break;
			}
		}
				
		rings[0].AddComponent<Projectile>();
		rings[0].transform.parent = g.transform;
		Projectile p = rings[0].GetComponent<Projectile>();
		p.speed = 80;
		p.setup(7);
		
		rings[1].transform.parent = rings[0].transform;
		rings[2].transform.parent = rings[0].transform;
		
		// The body starts 5 units off centre on one side; the children sit 0.5 to each side across
		// that axis and 1 unit forward.
		int k = Random.Range(0, 4);
		switch (k) {
		case(0):
			rings[0].transform.localPosition = new Vector3(0, 5, 0);
			rings[1].transform.localPosition = new Vector3(-0.5f, 0, 1);
			rings[2].transform.localPosition = new Vector3( 0.5f, 0, 1);
			break;
		case(1):
			rings[0].transform.localPosition = new Vector3(5, 0, 0);
			rings[1].transform.localPosition = new Vector3(0, 0.5f, 1);
			rings[2].transform.localPosition = new Vector3(0, -0.5f, 1);
			break;
		case(2):
			rings[0].transform.localPosition = new Vector3(0, -5, 0);
			rings[1].transform.localPosition = new Vector3(-0.5f, 0, 1);
			rings[2].transform.localPosition = new Vector3( 0.5f, 0, 1);
			break;
		case(3):
			rings[0].transform.localPosition = new Vector3(-5, 0, 0);
			rings[1].transform.localPosition = new Vector3(0, 0.5f, 1);
			rings[2].transform.localPosition = new Vector3(0, -0.5f, 1);
			break;
		}
		
	}
}
