using UnityEngine;

/// <summary>
/// Moves its cube to and fro along direction, in its ring's axes, over distance at speed.
/// </summary>
public class ZigZag : BaseAnimation {

	public Vector3 direction;
	public float distance;
	public float speed;

	private float percorso = 0;
	private float scostamento = 0;

	protected override void anima(float dt) {
		percorso = (percorso + speed * dt) % (2 * distance);
		// out along direction for the first distance, back for the second
		float nuovo = percorso <= distance ? percorso : 2 * distance - percorso;
		transform.localPosition += direction * (nuovo - scostamento);
		scostamento = nuovo;
	}
}
