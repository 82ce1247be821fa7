using UnityEngine;

/// <summary>
/// On the reserve cubes ("temp_cubes"): when Ring recycles the ring a cube rides, "reset_cube"
/// sends it, and the reserve cubes riding it, back to the reserve, inactive under the Tunnel.
/// </summary>
public class ReserveCube : MonoBehaviour {

	void reset_cube() {
		to_reserve(gameObject);
	}

	public static void to_reserve(GameObject cubo) {
		foreach(Transform figlio in cubo.transform) {
			if(figlio.gameObject.tag == "temp_cubes")
				to_reserve(figlio.gameObject);
		}
		cubo.SetActive(false);
		cubo.transform.parent = Global.tunnel;
		cubo.transform.localRotation = Quaternion.identity;
	}
}
