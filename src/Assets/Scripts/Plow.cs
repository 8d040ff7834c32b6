using UnityEngine;

[System.Serializable]
public class Plow : MonoBehaviour {

	private Transform TRANSFORM;
	private Rigidbody RIGIDBODY;

	// Set these in the Inspector.
	//adjust max_back and max_foward based on how far back and foward
	//we want to plow to move
	public float MAX_FOWARD = 0.52f;
	public float MAX_BACK = 1.61f;

	//change to -1 if this plow moves in the negative direction
	private float m_movement_direction = 1;

	private float SPEED = 0.65f;

	private int m_wait_frames;

	public virtual void Start () {

		RIGIDBODY = rigidbody;
		TRANSFORM = transform;

		SPEED /= GameState.unpaused_game_speed;

		RIGIDBODY.useConeFriction = false;
	}

	public virtual void FixedUpdate () {

		//pause animation for a few frames after saving
		if (m_wait_frames > 0)
			m_wait_frames--;
		else {
			
			float my_distance = Time.deltaTime * SPEED;
		
			// Only z moves, by deltaTime times SPEED per step; the bounds are checked after
			// moving, so a limit can be passed by one step.
			RIGIDBODY.MovePosition (TRANSFORM.position + new Vector3(0, 0, my_distance*m_movement_direction));
		
			//this bounds the moving direction between MAX_FOWARD and MAX_BACK
			if (m_movement_direction == -1 && TRANSFORM.position.z <= MAX_FOWARD)
				m_movement_direction = 1;
			else if (m_movement_direction == 1 && TRANSFORM.position.z >= MAX_BACK) {
				m_movement_direction = -1;
				// Hold the plow for the next four physics steps at the back end while saving.
				m_wait_frames = 4;
				Save_Special_Stuff ();
			}
		}
	}
	
	public virtual void Save_Special_Stuff() {
		GameState.collections_manager_script.Save_Trinkets_In_Game ();
		GameState.spawner_script.Save_Special_Coins_In_Game ();
	}
	
	public virtual void OnApplicationPause(bool paused) {
		// Saves on pause too, not only when a sweep reaches MAX_BACK.
		if (paused)
			Save_Special_Stuff();
	}

}
