/*
 * Hides the difference between touch input on a device and the left mouse button when
 * GameState.testing_in_editor is set, and raycasts the pointer into the scene. The hit is stored
 * in static fields for callers to read.
 */
using UnityEngine;

[System.Serializable]
public class InputTools : MonoBehaviour
{
	public static bool raycast_hit_something = false;
	public static GameObject hit_object;
	public static RaycastHit hit;
	
	public static int Get_Touch_Count()
	{
		if (GameState.testing_in_editor)
		{
			// Counts the down and up frames too, so callers see the began and ended phases in the
			// editor.
			if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
				return 1;
			else
				return 0;
		}
		else
			return Input.touchCount;
	}
	
	public static bool Phase_is_Began(Touch touch)
	{
		if (!GameState.testing_in_editor)
			return (touch.phase == TouchPhase.Began);
		else
			return (Input.GetMouseButtonDown(0));
	}
	
	public static bool Phase_is_Ended(Touch touch)
	{
		if (!GameState.testing_in_editor)
			return (touch.phase == TouchPhase.Ended);
		else
			return (Input.GetMouseButtonUp(0));
	}
	
	public static Vector2 Get_Position(Touch touch)
	{
		if (!GameState.testing_in_editor)
			return touch.position;
		else
		{
			return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
	}

	/// <summary>
	/// When the static flag is set, this reports a hit without casting, and hit_object keeps
	/// whatever the last successful cast stored.
	/// </summary>
	public static bool Raycast_Hit_Something(Touch touch)
	{
		if (raycast_hit_something)
			return true;
		Ray touch_ray = Camera.main.ScreenPointToRay(Get_Position(touch));
		// Only colliders within 100 units of the camera along the ray are hit.
		if (Physics.Raycast(touch_ray, out hit, 100.0f))
		{
			hit_object = hit.collider.gameObject;
			return true;
		}
		return false;
	}
}
