using UnityEngine;

/// <summary>
/// Slides its cube along direction, in its ring's axes, at speed until it has gone distance.
/// </summary>
public class LinearTranslation : BaseAnimation {

	public Vector3 direction;
	public float distance;
	public float speed;

	private float percorso = 0;

	protected override void anima(float dt) {
		float passo = Mathf.Min(speed * dt, distance - percorso);
		if(passo <= 0)
			return;
		transform.localPosition += direction * passo;
		percorso += passo;
	}
}
