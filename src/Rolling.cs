using UnityEngine;

/// <summary>
/// Rolls its body about the ring's horizontal axis, so that the cubes on it swing up through the
/// tunnel and back down into the floor.
/// </summary>
public class Rolling : BaseAnimation {

	private float speed = 180f;

	protected override void anima(float dt) {
		transform.localRotation = Quaternion.AngleAxis(speed * dt, Vector3.right) * transform.localRotation;
	}
}
