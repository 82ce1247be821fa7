using UnityEngine;

/// <summary>
/// Flies toward the ball at speed; once behind it, the cube and the cubes riding it go back to
/// the reserve.
/// </summary>
public class Projectile : BaseAnimation {

	public float speed;

	private Transform player;

	void Start() {
		player = GameObject.Find("Main Camera").transform;
	}

	protected override void anima(float dt) {
		transform.position += Vector3.back * speed * dt;
		if(transform.position.z < player.position.z - 10) {
			ReserveCube.to_reserve(gameObject);
			Destroy(this);
		}
	}
}
