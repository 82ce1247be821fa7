using UnityEngine;

/// <summary>
/// Turns its cube, and the cubes riding it, at speed degrees a second about the ring's axis that
/// direction picks (0 right, 1 up, 2 left, 3 down), in the sense of verso (-1 or 1).
/// </summary>
public class Rotation : BaseAnimation {

	public float speed;
	public short direction;
	public short verso;

	private Vector3[] assi = { Vector3.right, Vector3.up, Vector3.left, Vector3.down };

	protected override void anima(float dt) {
		transform.localRotation = Quaternion.AngleAxis(speed * verso * dt, assi[direction]) * transform.localRotation;
	}
}
