/*
 * Spins a ring of game models around this object's y axis in response to horizontal swipes. After
 * release, momentum carries the ring until it comes within MIN_X_TO_MOVE of one of three stop
 * angles, where it snaps and stops. Start spreads the models on a circle and turns to the last
 * game played. Each frame it applies drag, then snap and momentum, then angle-based scaling, then
 * turns the models toward the camera. At touch end it stamps the GUI's swipe time, and the GUI
 * reads the stop angles to validate icon taps.
 */
using UnityEngine;
using System; 
[Serializable]
public class GameSelectionGameModelRotatorBehavior : MonoBehaviour
{
	public GameObject[] gameSceneModels;
	public float radius; 
	public GameObject gameSelectionGUI;
	/// <summary>
	/// Three-frame touch history; the drag delta spans two frames.
	/// </summary>
	Vector2 position_frame_before_last = new Vector2(0,0);
	Vector2 position_last_frame = new Vector2(0,0);
	Vector2 position_this_frame = new Vector2(0,0);
	Vector2 direction_swiped = new Vector2(0,0);
	Vector2 original_position = new Vector2(0,0);
	float m_scrolling_momentum = 0; 
	/// <summary>
	/// Set when a touch ends and cleared once a snap zeroes the momentum; while set, touches are
	/// ignored.
	/// </summary>
	bool m_movement_locked = false; 
	/// <summary>
	/// Marks a gesture that began in the lower part of the screen so it neither drags nor sets
	/// momentum.
	/// </summary>
	bool m_invalid_input = false;
	public float pixel_to_gamespace_ratio =  0.1f;
	public float m_scroll_speed = 25; 
	/// <summary>
	/// One 64th of the screen width, e.g. 15 at 960 pixels wide; used both as a pixel threshold and
	/// as a degree tolerance.
	/// </summary>
	float MIN_X_TO_MOVE = Screen.width * 1.0f/64.0f; 
	[NonSerialized]
	public float EASTER_ICON_POS_Y = 30;
	[NonSerialized]
	public float VALENTINE_ICON_POS_Y = 150;
	[NonSerialized]
	public float CHRISTMAS_ICON_POS_Y = 267;
	/// <summary>
	/// Scale is (|sin| + 0.3) * 2, ranging from 0.6 to 2.6.
	/// </summary>
	float MINIMUM_SCALE_SIZE = 0.3f;
	float SCALE_MULTIPLIER = 2;
	
	public virtual void Awake () {
	}
	public virtual void Start(){
		SpaceOutGameSceneModels();
		string last_game_played = sTools.Get_Pref("last_game_played","unknown");
		if(last_game_played == "Christmas" || last_game_played == "unknown")
		{
			float y = CHRISTMAS_ICON_POS_Y;
			Vector3 eulerAngles = (transform.localEulerAngles);
			eulerAngles.y = y;
			transform.localEulerAngles = (eulerAngles);
		}else if(last_game_played == "Easter"){
			float y = EASTER_ICON_POS_Y;
			Vector3 eulerAngles = (transform.localEulerAngles);
			eulerAngles.y = y;
			transform.localEulerAngles = (eulerAngles);
		}else if(last_game_played == "Valentines"){
			float y = VALENTINE_ICON_POS_Y;
			Vector3 eulerAngles = (transform.localEulerAngles);
			eulerAngles.y = y;
			transform.localEulerAngles = (eulerAngles);
		}
	}
	public virtual void Update(){		
			UpdateRotationFromUserInput();
			UpdateSnapSelection();
			UpdateScaleFromUserInput();
		OrientModelsTowardsCamera();
		// Clears any x or z rotation, leaving only the spin about y.
		transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y,0);
	}
	public virtual void SpaceOutGameSceneModels(){
		// Example: three models get angles 0, 120 and 240 degrees, placed at x = radius*cos and z
		// = radius*sin.
		float space_sep = 2* Mathf.PI / (gameSceneModels.Length);
		float theta = 0; 
		foreach(GameObject model in gameSceneModels)
		{
			float x = radius * Mathf.Cos(theta);
			model.transform.localPosition = new Vector3(x, model.transform.localPosition.y, model.transform.localPosition.z);
			float y = radius * Mathf.Sin(theta);
			model.transform.localPosition = new Vector3(model.transform.localPosition.x, model.transform.localPosition.y, y);
			theta += space_sep;
			model.transform.localScale = new Vector3(1,1,1);
			if(theta >= 2* Mathf.PI)
				break; 
		}
	}
	public virtual void OrientModelsTowardsCamera(){
		foreach(GameObject model in gameSceneModels)
		{
			model.transform.LookAt(Camera.main.transform);
		}
		//rotate the parent model to follow the camera
		(transform.parent).transform.LookAt(Camera.main.transform);
	}
	public virtual void UpdateRotationFromUserInput(){
		if(InputTools.Get_Touch_Count() > 0 && m_movement_locked == false )
		{
			Vector2 delta; 
			Touch touch = new Touch();
			position_frame_before_last = position_last_frame;
			position_last_frame = position_this_frame;
			if(GameState.testing_in_editor)
				position_this_frame = Input.mousePosition;
			else{
				touch = Input.GetTouch(0);
				position_this_frame = touch.position;
			}
			 
			if(InputTools.Phase_is_Began(touch))
			{
				// Unity screen y grows upward, so touches starting in the lower 63% of the screen
				// are rejected.
				if(position_this_frame.y < Screen.height * .63f)
					m_invalid_input = true; 
				original_position = position_this_frame;
				// Restarts the history at the new touch so the next frame's delta does not span
				// back to the previous gesture.
				position_frame_before_last = position_last_frame;
				position_last_frame = position_this_frame;
			}
			delta = position_this_frame - position_frame_before_last;
			
			
			if(InputTools.Phase_is_Began(touch) == false && m_invalid_input == false)
				transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y - (delta.x * pixel_to_gamespace_ratio),0);
			if(InputTools.Phase_is_Ended(touch))
			{
				GameSelectionGUIBehavior gui_behavior = gameSelectionGUI.GetComponent(typeof(GameSelectionGUIBehavior)) as GameSelectionGUIBehavior;
				gui_behavior.timeSinceUserLastSwiped = Time.time;
				direction_swiped = position_this_frame - original_position; 
				m_movement_locked = true;
				
				if(m_invalid_input == false){
					// A swipe shorter than five MIN_X_TO_MOVE counts as a tap. The nudge of twice
					// MIN_X_TO_MOVE first pushes the angle out of the snap window around the
					// current stop, then momentum carries it toward the next one.
					if(Mathf.Abs(direction_swiped.x) < MIN_X_TO_MOVE * 5)
					{
						if(position_this_frame.x <= Screen.width/2)
						{
							transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y  + MIN_X_TO_MOVE * 2,0);
							m_scrolling_momentum = -m_scroll_speed;
						}else
						{
							transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y  - MIN_X_TO_MOVE * 2,0);
							m_scrolling_momentum = m_scroll_speed;
						}
					}
					else if(direction_swiped.x > 0)
						m_scrolling_momentum = m_scroll_speed;
					else if(direction_swiped.x < 0)
						m_scrolling_momentum = -m_scroll_speed;
				}
				m_invalid_input = false;
			}
		}
	}
	public virtual void UpdateSnapSelection(){
		float decay = .3f;
		
		// Snapping only happens while momentum is driving the ring, never during a drag.
		if(transform.localEulerAngles.y > EASTER_ICON_POS_Y - MIN_X_TO_MOVE && transform.localEulerAngles.y <  EASTER_ICON_POS_Y + MIN_X_TO_MOVE && m_movement_locked == true )
		{
			Vector3 eulerAngles = transform.localEulerAngles;
			eulerAngles.y = EASTER_ICON_POS_Y;
			transform.localEulerAngles = eulerAngles;
			m_scrolling_momentum = 0; 
		}
		else if(transform.localEulerAngles.y > VALENTINE_ICON_POS_Y - MIN_X_TO_MOVE && transform.localEulerAngles.y <  VALENTINE_ICON_POS_Y + MIN_X_TO_MOVE && m_movement_locked == true)
		{
			Vector3 eulerAngles = transform.localEulerAngles;
			eulerAngles.y = VALENTINE_ICON_POS_Y;
			transform.localEulerAngles = eulerAngles;
			m_scrolling_momentum = 0; 
		}
		else if(transform.localEulerAngles.y > CHRISTMAS_ICON_POS_Y - MIN_X_TO_MOVE && transform.localEulerAngles.y <  CHRISTMAS_ICON_POS_Y + MIN_X_TO_MOVE && m_movement_locked == true)
		{
			Vector3 eulerAngles = transform.localEulerAngles;
			eulerAngles.y = CHRISTMAS_ICON_POS_Y;
			transform.localEulerAngles = eulerAngles;
			m_scrolling_momentum = 0; 
		}
		// Unlocks input as soon as no momentum is left.
		if(m_scrolling_momentum == 0)
			m_movement_locked = false;
		
		// Each frame turns the ring by momentum * 0.3, e.g. 7.5 degrees at the default speed of
		// 25.
		float new_y_angle = transform.rotation.eulerAngles.y - m_scrolling_momentum*decay;
		Quaternion new_rotation = transform.rotation;
		Vector3 euler_angles = new_rotation.eulerAngles;
		euler_angles.y = new_y_angle;
		new_rotation.eulerAngles = euler_angles;
		transform.rotation = new_rotation;
	}
	public virtual void  UpdateScaleFromUserInput (){
		
		// Halving the angle and subtracting 45 sets the phase of the first model; e.g. at 267
		// degrees y is 88.5 and s is about 2.6.
		float y = transform.localEulerAngles.y * .5f - 45;
		float s = (Mathf.Abs(Mathf.Sin(y * Mathf.Deg2Rad)) + MINIMUM_SCALE_SIZE) * SCALE_MULTIPLIER;
		foreach(GameObject model in gameSceneModels)
		{
			model.transform.localScale = new Vector3(s,s,s);
			// Each model is a further 360/n degrees along; since |sin| repeats every 180 degrees,
			// subtracting 180 leaves the scale unchanged.
			y += 360/gameSceneModels.Length;
			if(y > 180)
				y -= 180;
			s = (Mathf.Abs(Mathf.Sin(y * Mathf.Deg2Rad)) + MINIMUM_SCALE_SIZE) * SCALE_MULTIPLIER;
		}
	}
}
