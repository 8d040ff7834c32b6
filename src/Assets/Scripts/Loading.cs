/*
 * Shows a loading screen while the level picked earlier loads in the background. Start stretches
 * the background for the stored resolution and locks orientation. It then reads the chosen level
 * from a persistent object and starts an asynchronous load. Update slides the progress marker each
 * frame.
 */
using UnityEngine;

[System.Serializable]
public class Loading : MonoBehaviour 
{
	public AsyncOperation m_async_load_operation;
	public GameObject m_loading_progress;
	public GameObject m_loading_background;
	
	private Transform m_loading_progress_transform;
	/// <summary>
	/// Units per second along x; with the wrap in Update, one sweep from -13 to 13 takes 26 / 4 =
	/// 6.5 seconds.
	/// </summary>
	private float LOADING_PROGRESS_SPEED = 4.0f;
	
	public virtual void Start()
	{			
		// Reads GameState.m_resolution, which GameSelectionSceneBehavior.adjust_screen sets; a
		// resolution with no branch keeps the background at its scene scale.
		adjust_aspect_ratio();
		iPhoneKeyboard.autorotateToPortrait 				= false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown 		= false;
		iPhoneKeyboard.autorotateToLandscapeRight 			= false;
		iPhoneKeyboard.autorotateToLandscapeLeft			= false;
		
		m_loading_progress_transform = m_loading_progress.transform;
		
		PersistentGameSelected persistentScript;
		// Instantiated copies get a "(Clone)" suffix, so this finds the copy whose game_selected
		// field names the level to load.
		GameObject GameSelected = GameObject.Find ( "PersistentGameSelected(Clone)" );
		persistentScript = GameSelected.GetComponent ( "PersistentGameSelected" ) as PersistentGameSelected;
		if ( !GameSelected || !persistentScript )
		{
			Debug.Log ( "Could not find GameSelected" );
		}
		m_async_load_operation = Application.LoadLevelAsync ( persistentScript.game_selected );
		System.GC.Collect();
	}
	
	public virtual void Update ()
	{
		if ( m_loading_progress_transform )
		{
			float new_pos = m_loading_progress_transform.position.x + Time.deltaTime * LOADING_PROGRESS_SPEED;
			var temp_pos = m_loading_progress_transform.position;
			temp_pos.x = new_pos;
			m_loading_progress_transform.position = temp_pos;
			
			// Past x = 13 the marker jumps back to -13, so it loops across the screen.
			if ( m_loading_progress_transform.position.x >= 13 )
			{
				new_pos = -13;
				var temp_pos2 = m_loading_progress_transform.position;
				temp_pos2.x = new_pos;
				m_loading_progress_transform.position = temp_pos2;
			}
		}
	}
	
	public virtual void adjust_aspect_ratio()
	{
		if ( GameState.m_resolution == DEVICE_RESOLUTION.LEGEND_320x480 )
		{			
			float scalex_value = 2;
			
			var scaleX = m_loading_background.transform.localScale;
			scaleX.x = scalex_value;
			m_loading_background.transform.localScale = scaleX;
		}
		else if ( GameState.m_resolution == DEVICE_RESOLUTION.DROID_480x854 
			   || GameState.m_resolution == DEVICE_RESOLUTION.ODROID_768x1366)
		{
			float scalex_value = 1.67f;
			
			var scaleX = m_loading_background.transform.localScale;
			scaleX.x = scalex_value;
			m_loading_background.transform.localScale = scaleX;
		}
		else if ( GameState.m_resolution == DEVICE_RESOLUTION.XOOM_800x1280 )
		{
			float scalex_value = 1.9f;
			
			var scaleX = m_loading_background.transform.localScale;
			scaleX.x = scalex_value;
			m_loading_background.transform.localScale = scaleX;
		}
		else if ( GameState.m_resolution == DEVICE_RESOLUTION.ARCHOS28_240x320 )
		{
			float scalex_value = 2.25f;
			
			var scaleX = m_loading_background.transform.localScale;
			scaleX.x = scalex_value;
			m_loading_background.transform.localScale = scaleX;
		}
	}
}
