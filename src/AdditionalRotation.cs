using UnityEngine;

/// <summary>
/// Spins its cube about the axis of travel, on top of its other motion, from activate() on.
/// </summary>
public class AdditionalRotation : BaseAnimation {

	private float speed = 180f;

	public void activate() {
		attiva = true;
	}

	protected override void anima(float dt) {
		transform.localRotation = Quaternion.AngleAxis(speed * dt, Vector3.forward) * transform.localRotation;
	}
}
