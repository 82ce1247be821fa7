using UnityEngine;

/// <summary>
/// An obstacle's motion. setup(n) puts it in the pool of waiting animations; Ring calls
/// activate_animation on each of them at every ring step, and after n steps it leaves the pool
/// and moves. Ring's "reset_cube" stops it and removes it from its cube.
/// </summary>
public class BaseAnimation : MonoBehaviour {

	public static BaseAnimation first_of_pool;
	public BaseAnimation next_animation_pointer;

	protected bool attiva = false;
	private int passi_mancanti;
	private bool in_pool = false;

	public void setup(int n) {
		passi_mancanti = n;
		// after a new scene the old pool holds only destroyed animations
		next_animation_pointer = first_of_pool ? first_of_pool : null;
		first_of_pool = this;
		in_pool = true;
	}

	public void activate_animation() {
		passi_mancanti--;
		if(passi_mancanti <= 0) {
			leave_pool();
			attiva = true;
		}
	}

	// next_animation_pointer is kept, so a walk of the pool standing here goes on
	private void leave_pool() {
		if(!in_pool)
			return;
		in_pool = false;
		if(first_of_pool == this) {
			first_of_pool = next_animation_pointer;
			return;
		}
		BaseAnimation anim = first_of_pool;
		while(anim) {
			if(anim.next_animation_pointer == this) {
				anim.next_animation_pointer = next_animation_pointer;
				return;
			}
			anim = anim.next_animation_pointer;
		}
	}

	void Update() {
		if(attiva && !Move.morte)
			anima(Time.deltaTime);
	}

	protected virtual void anima(float dt) {
	}

	void reset_cube() {
		attiva = false;
		leave_pool();
		Destroy(this);
	}
}
