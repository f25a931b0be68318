/*
 * Plays a three-step opening motion once initalizeOpening is called. The object turns over two
 * seconds to face the end point, walks toward it at speed units per second, then turns over two
 * seconds to the end rotation. Update does nothing before activation or after the last turn
 * finishes. The object needs an Animation component with walk and idle clips.
 */
using UnityEngine;

public class MomoAndKinoko : MonoBehaviour {

	public float speed = 0.6f;

	private Vector3 end_pos = Vector3.zero;
	private Quaternion end_angle = Quaternion.identity;
	private bool	opening_active = false;

	private enum STATE
	{
		ROTATE_00,
		MOVE,
		ROTATE_01,
	};

	private STATE state = STATE.MOVE;

	private Quaternion start_angle = Quaternion.identity;
	private float rotate_timer = 0.0f;

	public void initalizeOpening( Vector3 endpos, Quaternion endangle )
	{
		end_pos = endpos;
		end_angle = endangle;

		opening_active = true;
		
		start_angle = transform.rotation;

		state = STATE.ROTATE_00;
		rotate_timer = 0.0f;
	}

	void Update () 
	{
		if( !opening_active ) { return; }

		switch( state )
		{
		case STATE.ROTATE_00:
			ExecRotate00();
			break;
		case STATE.MOVE:
			ExecMove();
			break;
		case STATE.ROTATE_01:
			ExecRotate01();
			break;
		}
	}

	private void ExecMove()
	{
		// Example: at speed 0.6 and 60 frames per second, each step is 0.01 units.
		float move_dist = speed * Time.deltaTime;

		Vector3 direction = end_pos - transform.position;

		// When the remaining distance is at most one step, the position snaps to end_pos instead
		// of passing it.
		if( direction.magnitude <= move_dist )
		{
			transform.position = end_pos;
			// The second turn starts from the rotation the walk ended with.
			start_angle = transform.rotation;
			rotate_timer = 0.0f;
			this.animation.Play("idle");
			state = STATE.ROTATE_01;
		}
		else{
			transform.position += direction.normalized * move_dist;
		}

	}

	private void ExecRotate00()
	{
		rotate_timer += Time.deltaTime;

		Vector3 direction = end_pos - transform.position;
		Quaternion lookangle = Quaternion.LookRotation( direction );

		if( rotate_timer >= 2.0f ){
			// Clamping makes the final Slerp land exactly on the target. The timer is not reset
			// here; the walk resets it when the second turn starts.
			rotate_timer = 2.0f;
			state = STATE.MOVE;
			this.animation.Play("walk");
		}

		// Dividing by 2 maps 0 to 2 seconds onto 0 to 1; at 1 second the turn is halfway done.
		transform.rotation = Quaternion.Slerp( start_angle, lookangle, rotate_timer / 2.0f);
	}

	private void ExecRotate01()
	{
		rotate_timer += Time.deltaTime;

		if( rotate_timer >= 2.0f ){
			rotate_timer = 2.0f;
			// Clearing the flag stops further updates, while this frame still applies the exact
			// end rotation.
			opening_active = false;
		}

		transform.rotation = Quaternion.Slerp( start_angle, end_angle, rotate_timer / 2.0f);

	}
}
