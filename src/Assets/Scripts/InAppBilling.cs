/*
 * Runs in-app purchases through the IABAndroid plugin for this Unity scene. Start finds the
 * on-screen text meshes, initialises the plugin and asks whether billing is available. While a
 * request is pending, Communicating_With_Android_Market blocks further purchase presses and
 * animates a "Connecting" label. Purchase_Complete or Purchase_Failed later lift that block
 * through the shared m_allow_purchase_button_press flag. Purchase_Complete maps a product id to
 * coins or an unlock, and Apply_Purchase shows the message, grants coins and plays a sound.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class InAppBilling : MonoBehaviour 
{		
	/// <summary>
	/// Fields start with purchase presses allowed, so the first button press is accepted before any
	/// billing reply arrives.
	/// </summary>
	public InAppBilling()
	{
		m_allow_purchase_button_press = true;
		m_time_since_last_successful_purchase = -10;
	}
	
	public virtual void Awake()
	{
		// Registered in Awake so that scripts reading GameState.IAB_script in their own Start find
		// it already set.
		GameState.IAB_script = this;
	}

	public virtual void Start()
	{
		connect_references();
		IABAndroid.init( "YOUR_BILLING_PUBLIC_KEY" );
		IABAndroid.startCheckBillingAvailableRequest();
	}

	public static String IAB_50_Coins 			= "get_50_coins_seasons";
	public static String IAB_300_Coins 			= "get_300_coins_seasons";
	public static String IAB_750_Coins 			= "get_750_coins_seasons";
	public static String IAB_2000_Coins 		= "get_2000_coins_seasons";
	public static String IAB_REMOVE_ADS 		= "remove_ads_seasons";
	public static String IAB_Buy_Valentine		= "unlock_valentine";
	public static String IAB_Buy_Easter			= "unlock_easter";
	
	public virtual void restart_game_selection_screen()
	{
		if ( Application.loadedLevelName == "GameSelection" )
		{
			Application.LoadLevel( "GameSelection" );
		}
	}

	public virtual void init_billing()
	{
		// m_is_billing_supported defaults to false, so Is_Billing_Supported reports false until
		// this is called.
		m_is_billing_supported = true;
	}

	public virtual void connect_references()
	{
		// A Unity object that is null or destroyed tests false, so lookups run once per live
		// scene. The Find calls below expect these named objects to exist.
		if ( OBJ_T_COMMUNICATING ) return;
		
		OBJ_T_COMMUNICATING = GameObject.Find( "Text_Communicating" );
		TEXT_COMMUNICATING = ( TextMesh )OBJ_T_COMMUNICATING.GetComponent( typeof(TextMesh) );
		
		
		OBJ_T_BOUGHT_COINS_MESSAGE = GameObject.Find( "Text_Bought_Coins_Message" );
		TEXT_BOUGHT_COINS_MESSAGE = ( TextMesh )OBJ_T_BOUGHT_COINS_MESSAGE.GetComponent( typeof(TextMesh) );
		
		main_camera = GameObject.Find( "Main Camera" );

		TEXT_COMMUNICATING.gameObject.renderer.material.color = Color.black;
		TEXT_BOUGHT_COINS_MESSAGE.gameObject.renderer.material.color = Color.black;
		
		TEXT_COMMUNICATING.text = string.Empty;
		TEXT_BOUGHT_COINS_MESSAGE.text = string.Empty;

	}
	
	public virtual bool Can_Press_Purchase_Button()
	{
		return m_allow_purchase_button_press;
	}
	
	public virtual bool Is_Billing_Supported()
	{
		if ( !m_is_billing_supported )
		{
			// On an unsupported device the player is told why, and the caller still gets false.
			StartCoroutine( Bought_Coins_Message ( "Billing is not supported\non this device" ) );
		}
		return m_is_billing_supported;
	}

	public virtual IEnumerator Communicating_With_Android_Market()
	{
		m_allow_purchase_button_press = false;
		TEXT_COMMUNICATING.text = "Connecting";
		yield return new WaitForSeconds( 0.2f );
		int yield_count = 0;
		// Loops until Purchase_Complete or Purchase_Failed sets the flag back to true. A dot is
		// added every 0.2 s, and on the sixth pass the label resets, so it shows at most five
		// dots.
		while ( !m_allow_purchase_button_press )
		{
			yield_count ++;
			TEXT_COMMUNICATING.text = TEXT_COMMUNICATING.text + ".";
			if ( yield_count > 5 )
			{
				yield_count = 0;
				TEXT_COMMUNICATING.text = "Connecting";
			}
			yield return new WaitForSeconds( 0.2f );
		}
		TEXT_COMMUNICATING.text = string.Empty; 
	}
	
	public virtual IEnumerator Purchase_Complete( String purchase )
	{
		Debug.Log ( "Purchase_Complete: " + purchase );
		if ( purchase == IAB_50_Coins )
		{
			Apply_Purchase ( "+50 Coins!", 50 );
		}
		else if ( purchase == IAB_300_Coins )
		{
			Apply_Purchase ( "+300 Coins!", 300 );
		}
		else if ( purchase == IAB_750_Coins )
		{
			Apply_Purchase ( "+750 Coins!", 750 );
		}
		else if ( purchase == IAB_2000_Coins )
		{
			Apply_Purchase ( "+2000 Coins!", 2000 );
		}
		else if ( purchase == IAB_REMOVE_ADS )
		{
			Apply_Purchase ( "No More Ads!", 0 );
			sTools.Set_Pref ( "IAB_no_ads", 1 );
			GameState.should_show_ads = false;
			
			// The manager object is looked up before the banner is destroyed. The object itself is
			// removed after a one-second wait, and then the camera redoes its layout without the
			// banner.
			var admob = GameObject.Find( "AdMobAndroidManager" );
			AdMobAndroid.destroyBanner();
			yield return new WaitForSeconds(1);
			Destroy( admob );
			main_camera.SendMessage ( "adjust_to_aspect_ratio" );
			main_camera.SendMessage ( "Reset_Camera_To_Machine" );
		}
		else if ( purchase == IAB_Buy_Valentine )
		{
			Apply_Purchase ( "Unlocked Valentine!", 0 );
			sTools.Set_Pref ( "IAB_valentine", 1 );
			GameState.is_valentines_locked = false; 
			if ( Application.loadedLevelName == "GameSelection" )
			{
				Application.LoadLevel( "GameSelection" );
			}			
		}
		else if ( purchase == IAB_Buy_Easter )
		{
			Apply_Purchase ( "Unlocked Easter!", 0 );
			sTools.Set_Pref ( "IAB_easter", 1 );
			GameState.is_easter_locked = false; 
			if ( Application.loadedLevelName == "GameSelection" )
			{
				Application.LoadLevel( "GameSelection" );
			}						
		}
		// Runs for every id, unknown ones included, so the connecting loop ends and the camera
		// rebuilds the purchase buttons.
		m_allow_purchase_button_press = true;
		main_camera.SendMessage( "setup_IAB_buttons" );
	}
	
	public virtual void Apply_Purchase( String message_to_player, int number_of_coins )
	{
		StartCoroutine( Bought_Coins_Message( message_to_player ) );
		
		m_time_since_last_successful_purchase = Time.realtimeSinceStartup;

		if ( number_of_coins > 0 )
		{
			GameState.pan_player_script.StartCoroutine( GameState.pan_player_script.Add_Coin_To_Player( number_of_coins, true ) );
		}
		GameState.sound_script.play_menu_sfx( "sell" );
	}
	
	public virtual IEnumerator Bought_Coins_Message( String message )
	{
		m_bought_coins_message_start_time = Time.realtimeSinceStartup;

		// If a message is already showing, only its text is swapped. Because the start time was
		// just reset, the running loop keeps it up for five more seconds: message A at t=0 and B
		// at t=3 clear at about t=8.
		if ( TEXT_BOUGHT_COINS_MESSAGE.text != string.Empty )
		{
			TEXT_BOUGHT_COINS_MESSAGE.text = message;
			yield break;
		}
		
		TEXT_BOUGHT_COINS_MESSAGE.text = message;
		while ( (	Time.realtimeSinceStartup - m_bought_coins_message_start_time ) < 5 )
		{
			yield return new WaitForSeconds( 1 );
		}
		
		TEXT_BOUGHT_COINS_MESSAGE.text = string.Empty; 
	}
	
	public virtual IEnumerator Purchase_Failed()
	{
		// Re-enabling presses also ends the connecting loop, which then clears this label.
		yield return new WaitForSeconds( 0.5f );
		TEXT_COMMUNICATING.text = "Purchase Cancelled";
		m_allow_purchase_button_press = true;
		yield return new WaitForSeconds( 1 );
		TEXT_COMMUNICATING.text = string.Empty;
	}
	
	private GameObject OBJ_T_COMMUNICATING;
	private TextMesh TEXT_COMMUNICATING;
	/// <summary>
	/// Public, but connect_references overwrites them by scene lookup.
	/// </summary>
	public GameObject OBJ_T_BOUGHT_COINS_MESSAGE;
	public TextMesh TEXT_BOUGHT_COINS_MESSAGE;
	
	private GameObject main_camera;
	
	private bool m_allow_purchase_button_press;
	private float m_bought_coins_message_start_time;
	private float m_time_since_last_successful_purchase;
	private bool m_is_billing_supported;
}	
