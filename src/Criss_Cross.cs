/*
 * Brings two reserve cubes into the ring just behind the current one at opposite corners and sends
 * them toward each other, along either the horizontal or the vertical axis.
 */
using UnityEngine;

public class Criss_Cross : AbstractObstacle {

	public override void invoke () {

		int scelta = Random.Range(0, 2);
		int scelta_2 = Random.Range(0, 2);
		GameObject g = getRing(0);
		
		GameObject[] cubi = new GameObject[2];
		int cont = 0;
		
		// Takes the first two inactive reserve cubes; with fewer free, cubi stays partly null.
		for(int i = 0; i < numero_cubi_di_riserva; i++){
			if(!cubi_di_riserva[i].activeSelf){
				cubi[cont] = cubi_di_riserva[i];
				cubi[cont].SetActive(true);
				cubi[cont].transform.parent = g.transform;
				cubi[cont].transform.localRotation = Quaternion.identity;
				cont = cont + 1;
				if(cont == 2) break;
			}
		}

		// k is -1 or +1; with k=1 the cubes sit at (5,5) and (-5,-5).
		int k = scelta * 2 - 1;
		cubi[0].transform.localPosition = new Vector3(5, 5 * k, 0);
		cubi[1].transform.localPosition = new Vector3(-5, -5 * k, 0);
		
		LinearTranslation[] lin = new LinearTranslation[2];
		
		for(int i = 0; i < 2; i++){
			cubi[i].AddComponent<LinearTranslation>();
			lin[i] = cubi[i].GetComponent<LinearTranslation>();
			lin[i].distance = 10.0f;
			lin[i].speed = 20.0f;
			lin[i].setup(11);
		}
		
		// In both branches each cube heads toward the other's side; for k=1 the vertical case
		// moves the cube at (5,5) down and the one at (-5,-5) up, 10 units each.
		if(scelta_2 == 0){
			lin[0].direction = Vector3.left;
			lin[1].direction = Vector3.right;
		} else {
			lin[0].direction = Vector3.down * k;
			lin[1].direction = Vector3.up * k;
		}
	}
}
