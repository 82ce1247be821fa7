/*
 * Builds a rolling obstacle: a new empty object with a Rolling component, placed under the ring
 * just behind the current one, carrying two reserve cubes.
 */
using UnityEngine;

public class RollingPiece : AbstractObstacle {

	public override void invoke () {
		
		GameObject g = getRing(0);
		
		GameObject corpo = new GameObject();
		corpo.transform.parent = g.transform;
		corpo.transform.localEulerAngles = Vector3.zero;
		corpo.transform.localRotation = Quaternion.identity;
		corpo.transform.localPosition = new Vector3(0, -10, -5);
		corpo.AddComponent<Rolling>();
		Rolling roll = corpo.GetComponent<Rolling>();
		roll.setup(5);
		
		GameObject[] cubi = new GameObject[2];
		int cont = 0;
		
		for(int i = 0; i < numero_cubi_di_riserva; i++){
			if(!cubi_di_riserva[i].activeSelf){
				cubi[cont] = cubi_di_riserva[i];
				cubi[cont].SetActive(true);
				cubi[cont].transform.parent = corpo.transform;
				cont = cont + 1;
				if(cont == 2) break;
			}
		}

		// These offsets are relative to corpo: both cubes sit 5 units up and 5 ahead of it, 10
		// units apart on x.
		cubi[0].transform.localPosition = new Vector3(-5, 5, 5);
		cubi[1].transform.localPosition = new Vector3(5, 5, 5);
	}
}
