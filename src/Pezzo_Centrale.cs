/*
 * Places the first inactive reserve cube at the centre of the ring just behind the current one. It
 * sets the cube spinning with AdditionalRotation and slides it toward a random corner.
 */
using UnityEngine;

public class Pezzo_Centrale : AbstractObstacle {

	public override void invoke () {
	
		int scelta = Random.Range(0, 4);
		GameObject cubo = null;
		for(int i = 0; i < numero_cubi_di_riserva; i++){
			if(!cubi_di_riserva[i].activeSelf){
				cubo = cubi_di_riserva[i];
				break;
			}
		}
		
		cubo.SetActive(true);
		cubo.transform.parent = getRing(0).transform;
		cubo.transform.localRotation = Quaternion.identity;
		cubo.transform.localPosition = Vector3.zero;
		cubo.AddComponent<LinearTranslation>();
		LinearTranslation lin_trans = cubo.GetComponent<LinearTranslation>();
		Vector3 direzione = Vector3.zero;
		switch(scelta){
		case(0):
			direzione = new Vector3(1, 1, 0);
			break;
		case(1):
			direzione = new Vector3(-1, 1, 0);
			break;
		case(2):
			direzione = new Vector3(1, -1, 0);
			break;
		case(3):
			direzione = new Vector3(-1, -1, 0);
			break;
		}
		// Normalising makes distance the true path length. sqrt(50), about 7.07, is the distance
		// from the centre to (±5, ±5), so the cube ends at a corner.
		direzione = Vector3.Normalize(direzione);
		lin_trans.direction = direzione;
		lin_trans.distance = Mathf.Sqrt(50);
		lin_trans.speed = 20.0f;
		lin_trans.setup(13);
		
		cubo.AddComponent<AdditionalRotation>();
		AdditionalRotation add_rot = cubo.GetComponent<AdditionalRotation>();
		add_rot.activate();
	}
}
