/*
 * Drives the in-game interface: it rotates advertisement textures, moves the camera between the
 * machine, menu, collection and shop views, and turns taps on scene objects into game actions.
 * Update reads one pointer per frame through InputTools and runs a press/release cycle:
 * Button_Down arms a press, Button_Cancel disarms it, and Button_Up performs the action for
 * whatever was pressed and released on the same object. Awake registers the script in GameState
 * before any Start runs. Start finds or creates the analytics and billing objects. Ads and offline
 * coin regeneration run as separate coroutines that other code has to start.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class InGameUserInterfaceBehavior : MonoBehaviour
{
	public GameObject OBJ_AD_SPACE;
	public Material MAT_AD_MATERIAL;
	public Texture[] AD_TEXTURES;
	/// <summary>
	/// Paired by index with AD_TEXTURES: the URL opened when the ad is tapped is the entry at the
	/// current texture index.
	/// </summary>
	private string[] AD_URLS = { 
		"https://market.android.com/details?id=com.example.coingame&feature=search_result",
		"https://market.android.com/details?id=com.example.cookiegame&feature=search_result",
	}; //Let's cycle through these boys 
	private int m_ad_url_index;
	
	//Buttons
	public GameObject OBJ_CHEAT_COIN;
	public GameObject BUTTON_MENU;
	public GameObject BUTTON_MENU_RESUME_GAME;
	
	//IAP
	public GameObject OBJ_B_IAP_OPEN_SHOP;
	public GameObject OBJ_B_IAB_BUY_50_COINS;
	public GameObject OBJ_B_IAB_BUY_300_COINS;
	public GameObject OBJ_B_IAB_BUY_750_COINS;
	public GameObject OBJ_B_IAB_BUY_2000_COINS;
	public GameObject OBJ_B_IAB_BUY_VALENTINE;
	public GameObject OBJ_B_IAB_BUY_VALENTINE_BOUGHT;
	public GameObject OBJ_B_IAB_BUY_EASTER;
	public GameObject OBJ_B_IAB_BUY_EASTER_BOUGHT;
	public GameObject OBJ_B_FREE_COINS;
	
	public GameObject OBJ_B_IAP_BACK;
	
	public GameObject OBJ_B_PRIZES;
	public GameObject PRIZE_COLLECTION_BACK_BUTTON;
	
	public Transform TRANS_CAMERA;
	
	/// <summary>
	/// True once the current press has been cancelled, so Update knows whether a finger sliding
	/// back onto the pressed object should re-arm it.
	/// </summary>
	private bool m_original_button_cancelled = false;
	/// <summary>
	/// Object under the pointer when the current touch began; release and move handling compare
	/// against it.
	/// </summary>
	private GameObject m_down_button;
	
	private bool was_new_player = false;
	
	// Camera Position Lock
	public Vector3 CAMERA_POS_MACHINE = new Vector3(0.0f, 2.543637f, -3.278166f);
	public Vector3 CAMERA_ANGLE_MACHINE = new Vector3(45.0f, 0.0f, 0.0f);
	public Vector3 CAMERA_POS_MENU = new Vector3(0.0f, 2.543637f, -3.278166f);
	public Vector3 CAMERA_ANGLE_MENU = new Vector3(45.0f, 0.0f, 0.0f);
	
	private GameObject m_flurry_object;
	private InAppBilling m_in_app_billing;
	
	//TapJoy
	private TapjoyScript tapjoy_script;
	
	public GameObject FLURRY_PREFAB;
	public GameObject IAB_PREFAB;
	
	/// <summary>
	/// Realtime timestamp of the previous regeneration tick, compared against the current time to
	/// detect a gap of more than four seconds.
	/// </summary>
	private float m_time_of_last_check = 0.0f;
	
	/// <summary>
	/// Static so the plugin callback's value is visible to every instance; it decides which screen
	/// the free-coins button opens.
	/// </summary>
	public static bool featured_app_loaded = false;
	
	public void Awake()
	{
		// Registering in Awake means other scripts can reach GameState.ingameui_script from their
		// own Start.
		GameState.ingameui_script = this;
	}

	// Use this for initialization
	public void Start()
	{
		// An existing clone is reused and the prefab is only instantiated when none is found, so a
		// scene reload does not create duplicates.
		GameObject flurry_object = GameObject.Find("Flurry(Clone)");
		
		if (!flurry_object)
			flurry_object = (GameObject)Instantiate(FLURRY_PREFAB);
		
		GameObject iab_object = GameObject.Find("IABAndroidManager");
		
		if (!iab_object)
			iab_object = (GameObject)Instantiate(IAB_PREFAB);
		
		// The billing component is looked up by its type name string; the cheat button later uses
		// this reference to grant coins.
		m_in_app_billing = ((InAppBilling)iab_object.GetComponent("InAppBilling"));
		
		setup_IAB_buttons();
		
		m_flurry_object = flurry_object;
	}
	
	public void Start_In_Game_User_Interface_Behavior()
	{
		// INITIALIZE Ads and start coroutine that switches out ad textures
		m_ad_url_index = UnityEngine.Random.Range(0,AD_TEXTURES.Length);
		MAT_AD_MATERIAL.mainTexture = AD_TEXTURES[m_ad_url_index];
		MAT_AD_MATERIAL.renderQueue = 13000;
		
		StartCoroutine(Next_Ad());
	}
	
	/// <summary>
	/// Runs forever once started, advancing one texture every 100 seconds and wrapping around; with
	/// 3 textures the index goes 2 to 0.
	/// </summary>
	public IEnumerator Next_Ad()
	{
		while (true)
		{
			yield return new WaitForSeconds(100.0f);
			m_ad_url_index++;
			if (m_ad_url_index >= AD_TEXTURES.Length)
				m_ad_url_index = 0;
			Debug.Log("index: " + m_ad_url_index);
			MAT_AD_MATERIAL.mainTexture = AD_TEXTURES[m_ad_url_index];
			MAT_AD_MATERIAL.renderQueue = 13000;
		}
	}

	// PRIZES
	public void Set_Position_To_Collections_Active()
	{
		Reset_Camera_To_Menu();
		
		float temp_x = 6.99f;
		
		Vector3 temp_position = TRANS_CAMERA.position;
		temp_position.x = temp_x;
		TRANS_CAMERA.position = temp_position;
	}
	
	// OPTIONS
	public void Set_Position_To_Options_Menu()
	{
		Reset_Camera_To_Menu();
		
		int temp_x = 10;
		
		Vector3 temp_position = TRANS_CAMERA.position;
		temp_position.x = temp_x;
		TRANS_CAMERA.position = temp_position;
	}
	
	// CAMERA POSITION AND ROTATION PER SPOT
	public void Reset_Camera_To_Menu()
	{
		TRANS_CAMERA.position = CAMERA_POS_MENU;
		TRANS_CAMERA.localEulerAngles= CAMERA_ANGLE_MENU;
	}
	public void Reset_Camera_To_Machine()
	{
		TRANS_CAMERA.position = CAMERA_POS_MACHINE;
		TRANS_CAMERA.localEulerAngles = CAMERA_ANGLE_MACHINE;
	}
	
	/// <summary>
	/// Each one-second tick normally finds a gap of about 1 s, so coins are granted only after a
	/// gap of more than 4 s. For example, 10 minutes passed at 2 minutes per coin gives 5 coins;
	/// with a limit of 20 and 18 coins held, only 2 are added.
	/// </summary>
	public IEnumerator Offline_Multasking_Coin_Regeneration()
	{
		while (true)
		{
			if (Time.realtimeSinceStartup - m_time_of_last_check > 4) // This shouldn't run upon starting the app.
			{
				float minutes_passed = GameState.time_script.Get_Minutes_Passed();
				int coins_gained = (int)(minutes_passed/(GameState.bonus_offline_minutes_per_coin[GameState.coin_regen_bonus_index]));
				int regen_limit = GameState.Get_Coin_Regen_Limit();
				
				if (coins_gained > 0 && GameState.player_coins < regen_limit)
				{
					// Caps the grant at the regeneration limit. The welcome screen below still
					// reports the full coins_gained.
					if (GameState.player_coins + coins_gained > regen_limit)
					{
						GameState.pan_player_script.StartCoroutine(GameState.pan_player_script.Add_Coin_To_Player((int)(regen_limit - GameState.player_coins), true));
					}
					else
					{
						GameState.pan_player_script.StartCoroutine(GameState.pan_player_script.Add_Coin_To_Player (coins_gained, true));
					}
				}
				if (coins_gained > 0)
					GameState.welcome_screen_script.Show_Welcome_Screen(coins_gained);
			}
			m_time_of_last_check = Time.realtimeSinceStartup;
			GameState.time_script.Set_Logoff_Date_And_Time();
			yield return new WaitForSeconds(1);
		}
	}
	
	// Update is called once per frame
	public void Update()
	{
		if (GameState.game_script)
			GameState.game_script.Game_Script_Tapping();
		else
			Debug.LogError("The game script var is not initialized for some reason.");
		if (InputTools.Get_Touch_Count() > 0)
		{
			// In the editor the default Touch is passed through unchanged and InputTools reads the
			// mouse instead.
			Touch touch = new Touch();
			if (!GameState.testing_in_editor)
				touch = Input.GetTouch(0);
			Ray touch_ray = Camera.main.ScreenPointToRay(InputTools.Get_Position(touch));
			// On press, remember the object hit and arm it. A press that hits nothing leaves the
			// previous m_down_button in place.
			if (InputTools.Phase_is_Began(touch))
			{
				if (InputTools.Raycast_Hit_Something(touch))
				{
					m_down_button = InputTools.hit_object;
					Button_Down(InputTools.hit_object);
					
				}
			}
			else if (InputTools.Phase_is_Ended(touch))
			{
				// A release over the pressed object fires it; a release over another object
				// cancels the press. A release over empty space does nothing.
				if (InputTools.Raycast_Hit_Something(touch))
				{
					if (InputTools.hit_object == m_down_button)
					{
						Button_Up(InputTools.hit_object);
					}
					else
					{
						Button_Cancel(m_down_button);
					}
				}
			}
			else
			{
				// Moved or stationary frames: sliding off the pressed object cancels it once, and
				// sliding back on re-arms it.
				if (InputTools.Raycast_Hit_Something(touch))
				{
					if (InputTools.hit_object != m_down_button) // finger moved outside of down button
					{
						if (!m_original_button_cancelled)
						{
							Button_Cancel(m_down_button);
						}
					}
					else // finger moved back on to the down button
					{
						if (m_original_button_cancelled)
						{
							Button_Down(InputTools.hit_object);
						}
					}
				}
			}
		}
	}
	
	public void Button_Down(GameObject touched_object)
	{
		m_original_button_cancelled = false;
	}
	
	public void Button_Up(GameObject touched_object)
	{
		// Disarms the press first, so the action below runs at most once per press; while paused
		// it then stops without acting.
		Button_Cancel(touched_object);
		if (GameState.paused) return;
		// This chain is independent of the one below, so a tap is checked against both sets of
		// objects.
		if (touched_object == OBJ_B_PRIZES)
		{
			GameState.collections_manager_script.enabled = true;
			GameState.collections_manager_script.Set_Collectable_Counts_Display();
			// Moves to the collection view, which is the menu pose shifted to x = 6.99.
			Set_Position_To_Collections_Active();
		}
		else if (touched_object == PRIZE_COLLECTION_BACK_BUTTON)
		{
			GameState.collections_manager_script.enabled = false;
			Reset_Camera_To_Machine();
		}
		
		if (touched_object == BUTTON_MENU)
		{
			Set_Position_To_Options_Menu();
		}
		else if (touched_object == BUTTON_MENU_RESUME_GAME)
		{
			Reset_Camera_To_Machine();
		}
		else if (touched_object == OBJ_B_IAP_OPEN_SHOP)
		{
			Reset_Camera_To_Menu();

			// The shop view is the menu pose with the local x set to -10, mirroring the options
			// view at x = 10.
			int temp_x = -10;

			Vector3 temp_position = TRANS_CAMERA.localPosition;
			temp_position.x = temp_x;
			TRANS_CAMERA.localPosition = temp_position;
		}
		else if (touched_object == OBJ_B_IAB_BUY_50_COINS)
		{
			// A purchase is started only when the billing script reports support; otherwise the
			// tap does nothing.
			if (GameState.IAB_script.Is_Billing_Supported())
				IABAndroid.purchaseProduct(InAppBilling.IAB_50_Coins);
		}
		else if (touched_object == OBJ_B_IAB_BUY_300_COINS)
		{
			if (GameState.IAB_script.Is_Billing_Supported())
				IABAndroid.purchaseProduct(InAppBilling.IAB_300_Coins);
		}
		else if (touched_object == OBJ_B_IAB_BUY_750_COINS)
		{
			if (GameState.IAB_script.Is_Billing_Supported())
				IABAndroid.purchaseProduct(InAppBilling.IAB_750_Coins);
		}
		else if (touched_object == OBJ_B_IAB_BUY_2000_COINS)
		{
			if (GameState.IAB_script.Is_Billing_Supported())
				IABAndroid.purchaseProduct(InAppBilling.IAB_2000_Coins);
		}
		else if (touched_object == OBJ_B_IAB_BUY_VALENTINE)
		{
			if (GameState.IAB_script.Is_Billing_Supported())
				IABAndroid.purchaseProduct(InAppBilling.IAB_Buy_Valentine);
		}
		else if (touched_object == OBJ_B_IAB_BUY_EASTER)
		{
			if (GameState.IAB_script.Is_Billing_Supported())
				IABAndroid.purchaseProduct(InAppBilling.IAB_Buy_Easter);
		}
		else if (touched_object == OBJ_B_IAP_BACK)
		{
			Reset_Camera_To_Machine();
		}
		else if (touched_object == OBJ_AD_SPACE) // Open ad URL
		{
			Application.OpenURL (AD_URLS[m_ad_url_index]);
		}
		else if (touched_object == OBJ_B_FREE_COINS) // Tapjoy offers button
		{
			Debug.Log ("featured app loaded value is : " + featured_app_loaded);
			
			// Shows the featured app when the plugin has reported one loaded, otherwise the
			// general offers screen.
			if (featured_app_loaded)
				TapjoyAndroid.showFeaturedApp();
			else
				TapjoyAndroid.showOffers();
		}
		else if (touched_object == OBJ_CHEAT_COIN && Debug.isDebugBuild)
		{
			GameState.spawner_script.StartCoroutine(GameState.spawner_script.Convert_Random_Coin_To_Special(true, 0));
			GameState.collections_manager_script.StartCoroutine(GameState.collections_manager_script.Spawn_Random_Trinket(false));
			GameState.progression_script.StartCoroutine(GameState.progression_script.Level_Up());
			GameObject IAB_object= GameObject.Find ("IABAndroidManager");
			
			IAB_object.SendMessage("Purchase_Complete", InAppBilling.IAB_REMOVE_ADS);
			IAB_object.SendMessage("Purchase_Complete", InAppBilling.IAB_Buy_Valentine);
			IAB_object.SendMessage("Purchase_Complete", InAppBilling.IAB_Buy_Easter);
			
			m_in_app_billing.Apply_Purchase("+2000 Coins!", 2000);

		}
	}
	
	public void Button_Cancel(GameObject touched_object)
	{
		m_original_button_cancelled = true;
	}
	
	public void setup_IAB_buttons()
	{
		// For Easter, exactly one of the buy button and the bought marker is hidden. For
		// Valentine, only the buy button is shown or hidden.
		if (GameState.is_easter_locked)
		{
			OBJ_B_IAB_BUY_EASTER_BOUGHT.active = false;
		}
		else 
		{
			OBJ_B_IAB_BUY_EASTER.active = false;
		}
		
		if (GameState.is_valentines_locked)
		{
			OBJ_B_IAB_BUY_VALENTINE.active=true;
		}
		else
		{
			OBJ_B_IAB_BUY_VALENTINE.active=false;
		}
	}
	
	// Called from Android plugin
	// Tapjoy Featured App Integration
	// http://support.tapjoy.com/featured_offer_integration/android_featured_app_integration
	public void Featured_App_Available(bool loaded)
	{
		featured_app_loaded = loaded;
	}

}
