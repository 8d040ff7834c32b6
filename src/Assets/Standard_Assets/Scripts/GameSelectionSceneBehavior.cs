/*
 * Prepares the game selection scene. Start loads saved preferences into GameState and decides from
 * a saved flag whether ads show. It makes sure the ad, Flurry, billing and Tapjoy manager objects
 * exist, then calls adjust_screen. adjust_screen classifies the screen into a DEVICE_RESOLUTION,
 * which Loading reads later. It also rescales and moves three holiday backdrops to fit. Update
 * quits on the Android back key, and OnApplicationPause ends or restarts the Flurry session.
 */
using UnityEngine;

[System.Serializable]
public class GameSelectionSceneBehavior : MonoBehaviour
{
	public virtual void Start()
	{
		// Restores purchases through IABAndroid only while the saved transactions_restored flag is
		// 0, which is also its value when the key is missing.
		if ( PlayerPrefs.GetInt( "transactions_restored", 0 ) == 0 )
		{
			IABAndroid.restoreTransactions();
		}
		// Sound counts as on (1) when no preference has been saved.
		GameState.sound_is_on      = PlayerPrefs.GetInt( "sound_onoff", 1 );
		GameState.device_generation = sTools.Get_Device_Generation();
		GameState.testing_in_editor = SystemInfo.deviceUniqueIdentifier == "UnityEditor";
		// A non-zero IAB_no_ads turns ads off; with the default 0 the ad manager is found or
		// created and should_show_ads becomes true.
		int no_ads = sTools.Get_Pref("IAB_no_ads", 0);
		if ( no_ads == 0 )
		{
			GameObject existing = GameObject.Find( "AdMobAndroidManager" );
			if ( !existing )
			{
				existing = ( GameObject )Instantiate( ADMOB_PREFAB );
			}
			GameState.should_show_ads = true;
		}
		else
		{
			GameState.should_show_ads = false;
		}
	
		// Must follow the ad decision above, because adjust_screen reads should_show_ads to choose
		// the ad-free backdrop layout.
		adjust_screen();

		// Instantiate names copies "Flurry(Clone)", so a copy that already exists is reused
		// instead of a second one being made.
		GameObject flurry_obj = GameObject.Find( "Flurry(Clone)" );
		if ( !flurry_obj )
		{
			flurry_obj = ( GameObject )Instantiate( FLURRY_PREFAB );
		}
		// OnApplicationPause touches the Flurry session only when this component was found.
		m_flurry = flurry_obj.GetComponent("Flurry");

		GameObject iab_obj = GameObject.Find("IABAndroidManager");
		if ( !iab_obj )
		{
			iab_obj = ( GameObject )Instantiate( IAB_PREFAB );
		}
		// Runs after the find-or-create step so the IAB manager object exists when references are
		// connected.
		GameState.IAB_script.connect_references();

		GameObject tapjoy_obj = GameObject.Find("TapjoyAndroidManager");
		if ( !tapjoy_obj )
		{
			tapjoy_obj = ( GameObject )Instantiate( TAPJOY_PREFAB );
		}
	}

	/// <summary>
	/// The first branch whose exact size or exact width/height ratio matches wins. For example
	/// 640x960 gives 0.6667, the same float as 2/3, so it lands in the 320x480 case. Every listed
	/// ratio is below 1, so a landscape screen matches none. It prints the no-match message and
	/// leaves GameState.m_resolution unchanged.
	/// </summary>
	public virtual void adjust_screen()
	{
		float resW = Screen.width;
		float resH = Screen.height;

		float AspectRatio = resW / resH;

		if ( resW == 320 && resH == 480 || AspectRatio == 2.0f/3.0f )
		{
			print ( "HTC Legend 320x480, AspectRatio: " + AspectRatio );
			GameState.m_resolution = DEVICE_RESOLUTION.LEGEND_320x480;
		}
		else if ( resW == 480 && resH == 800 || AspectRatio == 3.0f/5.0f )
		{
			print ( "NexusOne 480x800, AspectRatio: " + AspectRatio );
			GameState.m_resolution = DEVICE_RESOLUTION.NEXUS_480x800;
		}
		else if ( resW == 480 && resH == 854 || AspectRatio == 0.5620609f )
		{
			print ( "Motorola Droid 480x854, AspectRatio: " + AspectRatio );
			GameState.m_resolution = DEVICE_RESOLUTION.DROID_480x854;
		}
		else if ( resW == 600 && resH == 1024 || AspectRatio == 0.5859375f )
		{
			print ( "TegraTablet 600x1024, AspectRatio: " + AspectRatio );
			GameState.m_resolution = DEVICE_RESOLUTION.TEGRA_600x1024;
		}
		else if ( resW == 800 && resH == 1280 || AspectRatio == 0.625f )
		{
			print ( "Motorola XOOM 800x1280, AspectRatio: " + AspectRatio );
			GameState.m_resolution = DEVICE_RESOLUTION.XOOM_800x1280;
		}
		else if ( resW == 540 && resH == 960 || AspectRatio == 0.5625f )
		{
			print ( "Motorola Atrix 540x960, AspectRatio: " + AspectRatio );
			GameState.m_resolution = DEVICE_RESOLUTION.ATRIX_540x960;
		}
		else if ( resW == 768 && resH == 1366 || AspectRatio == 0.5622255f )
		{
			print ( "Hardkernel ODROID-T 768x1366, AspectRatio: " + AspectRatio );
			GameState.m_resolution = DEVICE_RESOLUTION.ODROID_768x1366;
		}
		else if ( resW == 240 && resH == 320 || AspectRatio == 0.75f )
		{
			print ( "ARCHOS-28 240x320, AspectRatio: " + AspectRatio );
			GameState.m_resolution = DEVICE_RESOLUTION.ARCHOS28_240x320;
		}
		else
		{
			print ( "No match found for " + resW + "x" + resH + ", Aspect Ratio" + AspectRatio );
		}
		
		GameObject modelRotator = GameObject.Find( "SceneModelRotatorParent" );
		
		// At most one of these branches runs. Each sets either the x or the y scale of all three
		// backdrops. The 480x854/768x1366 case also sets the field of view to 47, moves the
		// backdrops and puts modelRotator at y = 2.26798.
		if ( GameState.m_resolution == DEVICE_RESOLUTION.DROID_480x854 
		  || GameState.m_resolution == DEVICE_RESOLUTION.ODROID_768x1366 )
		{
			Camera.mainCamera.fieldOfView = 47;
			
			CHRISTMAS_BACKDROP.transform.localPosition = new Vector3( -0.1174662f, -0.8784991f, 0.3341487f );
			EASTER_BACKDROP.transform.localPosition = new Vector3( -0.1180015f, -0.9367256f, 0.2924645f );
			VALENTINE_BACKDROP.transform.localPosition = new Vector3( -0.1175755f, -0.8903967f, 0.3256309f );
			
			var Christmas_temp_scale = CHRISTMAS_BACKDROP.transform.localScale;
			Christmas_temp_scale.y = 7.3f;
			CHRISTMAS_BACKDROP.transform.localScale = Christmas_temp_scale;
			
			var Easter_temp_scale = EASTER_BACKDROP.transform.localScale;
			Easter_temp_scale.y = 7.3f;
			EASTER_BACKDROP.transform.localScale = Easter_temp_scale;
			
			var Valentine_temp_scale = VALENTINE_BACKDROP.transform.localScale;
			Valentine_temp_scale.y = 7.3f;
			VALENTINE_BACKDROP.transform.localScale = Valentine_temp_scale;			
		
			
			var modelRot_temp_pos = modelRotator.transform.localPosition;
			modelRot_temp_pos.y = 2.26798f;
			modelRotator.transform.localPosition = modelRot_temp_pos;
		}
		else if ( GameState.m_resolution == DEVICE_RESOLUTION.LEGEND_320x480 )
		{
			var Christmas_temp_scale = CHRISTMAS_BACKDROP.transform.localScale;
			Christmas_temp_scale.x = 7.4f;
			CHRISTMAS_BACKDROP.transform.localScale = Christmas_temp_scale;
			
			var Easter_temp_scale = EASTER_BACKDROP.transform.localScale;
			Easter_temp_scale.x = 7.4f;
			EASTER_BACKDROP.transform.localScale = Easter_temp_scale;
			
			var Valentine_temp_scale = VALENTINE_BACKDROP.transform.localScale;
			Valentine_temp_scale.x = 7.4f;
			VALENTINE_BACKDROP.transform.localScale = Valentine_temp_scale;				
		}
		else if ( GameState.m_resolution == DEVICE_RESOLUTION.TEGRA_600x1024 )
		{
			var Christmas_temp_scale = CHRISTMAS_BACKDROP.transform.localScale;
			Christmas_temp_scale.x = 6.5f;
			CHRISTMAS_BACKDROP.transform.localScale = Christmas_temp_scale;
			
			var Easter_temp_scale = EASTER_BACKDROP.transform.localScale;
			Easter_temp_scale.x = 6.5f;
			EASTER_BACKDROP.transform.localScale = Easter_temp_scale;
			
			var Valentine_temp_scale = VALENTINE_BACKDROP.transform.localScale;
			Valentine_temp_scale.x = 6.5f;
			VALENTINE_BACKDROP.transform.localScale = Valentine_temp_scale;							
		}
		else if ( GameState.m_resolution == DEVICE_RESOLUTION.XOOM_800x1280 )
		{	
			var Christmas_temp_scale = CHRISTMAS_BACKDROP.transform.localScale;
			Christmas_temp_scale.x = 6.9f;
			CHRISTMAS_BACKDROP.transform.localScale = Christmas_temp_scale;
			
			var Easter_temp_scale = EASTER_BACKDROP.transform.localScale;
			Easter_temp_scale.x = 6.9f;
			EASTER_BACKDROP.transform.localScale = Easter_temp_scale;
			
			var Valentine_temp_scale = VALENTINE_BACKDROP.transform.localScale;
			Valentine_temp_scale.x = 6.9f;
			VALENTINE_BACKDROP.transform.localScale = Valentine_temp_scale;					
		}
		else if ( GameState.m_resolution == DEVICE_RESOLUTION.ATRIX_540x960 )
		{
			var Christmas_temp_scale = CHRISTMAS_BACKDROP.transform.localScale;
			Christmas_temp_scale.x = 6.3f;
			CHRISTMAS_BACKDROP.transform.localScale = Christmas_temp_scale;
			
			var Easter_temp_scale = EASTER_BACKDROP.transform.localScale;
			Easter_temp_scale.x = 6.3f;
			EASTER_BACKDROP.transform.localScale = Easter_temp_scale;
			
			var Valentine_temp_scale = VALENTINE_BACKDROP.transform.localScale;
			Valentine_temp_scale.x = 6.3f;
			VALENTINE_BACKDROP.transform.localScale = Valentine_temp_scale;					
		}
		else if ( GameState.m_resolution == DEVICE_RESOLUTION.ARCHOS28_240x320 )
		{
			var Christmas_temp_scale = CHRISTMAS_BACKDROP.transform.localScale;
			Christmas_temp_scale.x = 8.4f;
			CHRISTMAS_BACKDROP.transform.localScale = Christmas_temp_scale;
			
			var Easter_temp_scale = EASTER_BACKDROP.transform.localScale;
			Easter_temp_scale.x = 8.4f;
			EASTER_BACKDROP.transform.localScale = Easter_temp_scale;
			
			var Valentine_temp_scale = VALENTINE_BACKDROP.transform.localScale;
			Valentine_temp_scale.x = 8.4f;
			VALENTINE_BACKDROP.transform.localScale = Valentine_temp_scale;					
		}
		else if ( GameState.m_resolution == DEVICE_RESOLUTION.NEXUS_480x800 && !GameState.should_show_ads )
		{
			var Christmas_temp_scale = CHRISTMAS_BACKDROP.transform.localScale;
			Christmas_temp_scale.y = 6.2f;
			CHRISTMAS_BACKDROP.transform.localScale = Christmas_temp_scale;
			
			var Easter_temp_scale = EASTER_BACKDROP.transform.localScale;
			Easter_temp_scale.y = 6.2f;
			EASTER_BACKDROP.transform.localScale = Easter_temp_scale;
			
			var Valentine_temp_scale = VALENTINE_BACKDROP.transform.localScale;
			Valentine_temp_scale.y = 6.2f;
			VALENTINE_BACKDROP.transform.localScale = Valentine_temp_scale;
			
			CHRISTMAS_BACKDROP.transform.localPosition = new Vector3( -0.1161526f, -0.7355576f, 0.436476f );
			EASTER_BACKDROP.transform.localPosition = new Vector3( -0.1167447f, -0.7999871f, 0.3903544f );
			VALENTINE_BACKDROP.transform.localPosition = new Vector3( -0.1164917f, -0.7724554f, 0.4100618f );
		}
		// Runs for every resolution when ads are off, after the branch above, so it overwrites
		// that branch's y scale and positions. For 480x854, the 7.3 y scale becomes 6.2. In the
		// 480x800 case it repeats the same values.
		if ( !GameState.should_show_ads )
		{
			var Christmas_temp_scale = CHRISTMAS_BACKDROP.transform.localScale;
			Christmas_temp_scale.y = 6.2f;
			CHRISTMAS_BACKDROP.transform.localScale = Christmas_temp_scale;
			
			var Easter_temp_scale = EASTER_BACKDROP.transform.localScale;
			Easter_temp_scale.y = 6.2f;
			EASTER_BACKDROP.transform.localScale = Easter_temp_scale;
			
			var Valentine_temp_scale = VALENTINE_BACKDROP.transform.localScale;
			Valentine_temp_scale.y = 6.2f;
			VALENTINE_BACKDROP.transform.localScale = Valentine_temp_scale;
			
			CHRISTMAS_BACKDROP.transform.localPosition = new Vector3( -0.1161526f, -0.7355576f, 0.436476f );
			EASTER_BACKDROP.transform.localPosition = new Vector3( -0.1167447f, -0.7999871f, 0.3903544f );
			VALENTINE_BACKDROP.transform.localPosition = new Vector3( -0.1164917f, -0.7724554f, 0.4100618f );
		}
	}

	public virtual void Update()
	{
		if ( Application.platform == RuntimePlatform.Android )
		{
			// Android reports the back button as KeyCode.Escape; the Flurry session is ended
			// before the app quits.
			if ( Input.GetKey( KeyCode.Escape ) ) 
			{
		        FlurryAndroid.onEndSession();
				Application.Quit();
		    }
		}
	}
	
	/// <summary>
	/// Unity passes true when the app goes to the background and false when it returns; the Flurry
	/// session is ended or started to match.
	/// </summary>
	public virtual void OnApplicationPause( bool pause )
	{
	    if ( pause )
		{
	        if ( m_flurry )
			{
	            FlurryAndroid.onEndSession();
	        }
	    }
		else
		{
	        if ( m_flurry )
			{
	            FlurryAndroid.onStartSession( "YOUR_FLURRY_API_KEY" );
	        }
	    }
	}
	
	/// <summary>
	/// Assigned in the Inspector; adjust_screen rescales and moves all three with the same values.
	/// </summary>
	public GameObject CHRISTMAS_BACKDROP;
	public GameObject EASTER_BACKDROP;
	public GameObject VALENTINE_BACKDROP;
	
	
	/// <summary>
	/// Instantiated by Start only when Find returns no object under the matching name.
	/// </summary>
	public GameObject ADMOB_PREFAB;
	public GameObject FLURRY_PREFAB;
	public GameObject IAB_PREFAB;
	public GameObject TAPJOY_PREFAB;
	
	private Component m_flurry;
}
