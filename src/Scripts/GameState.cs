/*
 * Runs one themed scene of a coin-dropping game (Christmas, Valentines or Easter, picked by
 * game_type). Awake publishes this instance and the theme; Start fits the UI to the screen size,
 * then starts the other scene scripts in a fixed order through the shared static references. A tap
 * reaches Button_Down, which clamps the hit point and calls Drop_Coin. A drop needs a coin and a
 * free slot in a four-entry ring of recent drop times, and Coins_Dropped_Limiting reads the same
 * ring to show the dots. Each frame Update regenerates coins on a real-time cycle, moves the
 * hole-filler barriers and handles the Android back and menu keys, while bonus levels load from
 * per-theme prefs into static indexes into the seven-entry bonus tables.
 */
using System;
using UnityEngine;	
using System.Collections;

[Serializable]
public class  GameState : MonoBehaviour
{
	/// <summary>
	/// Selects the time step and game speed in Set_Platform_Dependent_Timesteps, which handles
	/// values 1 to 4. In Drop_Coin, generations 1 and 2 also get larger coins, and this value is
	/// subtracted from sTools.Get_Num_Generations() to raise the prize-box chance.
	/// </summary>
	public static  int device_generation = 4;

	/// <summary>
	/// Shared references to the scene's other scripts. Start and the gameplay methods call through
	/// them directly, so each must be assigned before Start runs; the only one this class sets is
	/// game_script, in Awake.
	/// </summary>
	public static  TapjoyScript tapjoy_script;

	public static  GameState game_script;

	public static  InGameUserInterfaceBehavior ingameui_script;

	public static  Sound sound_script;

	public static  Pan_Player pan_player_script;

	public static  Spawner spawner_script;

	public static  TimeScript time_script;

	public static  CollectionsManager collections_manager_script;

	public static  WelcomeScreen welcome_screen_script;

	public static  Progression progression_script;

	public static  InAppBilling IAB_script;

	public static  TutorialPopup tutorial_popup_script;

	public static  int Silver_Coin_Index = 4;

	public static  int sound_is_on = 1;

	public static  float unpaused_game_speed = 1f;

	public static  int bonus_save_prize_from_side_chance = 1;

	/// <summary>
	/// The three theme names that game_type is compared against throughout the layout, save-game
	/// and bonus code.
	/// </summary>
	public static  string[] game_types = new string[]{"Christmas", "Valentines", "Easter"};

	/// <summary>
	/// Starts as "GameSelection" and is overwritten in Awake. A value matching no theme makes the
	/// per-theme branches do nothing, so coins, layout tweaks and bonus indexes keep their earlier
	/// values.
	/// </summary>
	public static  string game_type = "GameSelection";

	public static  string last_game_played = "unknown";

	public static  bool is_valentines_locked = true;

	public static  bool is_easter_locked = true;

	public static  bool should_show_ads = true;

	public static  int player_coins;

	public static  bool paused;

	public static  bool testing_in_editor;

	public static  bool is_new_player;

	/// <summary>
	/// Bonus tables with seven entries each (valid indexes 0 to 6), read at the matching
	/// *_bonus_index; entry 0 is the level with no bonus unlocked. For example, at
	/// coin_regen_bonus_index 2 a coin regenerates every 24 seconds online and every 7 minutes
	/// offline.
	/// </summary>
	public static  int[] bonus_online_seconds_per_coin = new int[]{30, 25, 24, 23, 23, 22, 21};

	public static  int[] bonus_offline_minutes_per_coin = new int[]{9, 8, 7, 6, 5, 4, 3};

	public static  int[] bonus_barrier_duration = new int[]{17, 20, 21, 22, 23, 24, 25};

	public static  int[] bonus_red_coin_value_increase = new int[]{0, 2, 3, 3, 3, 3, 4};

	public static  int[] bonus_blue_coin_value_increase = new int[]{0, 2, 2, 3, 3, 3, 3};

	public static  int[] bonus_lightblue_coin_value_increase = new int[]{0, 2, 2, 2, 3, 3, 3};

	public static  int[] bonus_silver_coin_value_increase = new int[]{0, 1, 1, 1, 1, 2, 2};

	public static  int[] bonus_giant_coin_value_increase = new int[]{0, 2, 3, 3, 4, 4, 5};

	public static  int[] bonus_XP_coin_value_increase = new int[]{0, 1, 1, 1, 1, 2, 2};

	public static  int[] bonus_GC_coin_value_increase = new int[]{0, 1, 1, 1, 1, 2, 2};

	public static  int[] bonus_special_drop_frequency_modifier = new int[]{0, 10, 11, 12, 13, 14, 15};

	/// <summary>
	/// Fractions between 0 and 1, read at save_from_sides_bonus_index; levels 0 and 1 both give 0.
	/// </summary>
	public static  float[] bonus_save_coins_from_side_chance = new float[]{0f, 0f, 0.15f, 0.2f, 0.25f, 0.35f, 0.45f};

	/// <summary>
	/// Base coin cap for regeneration, read at regen_limit_bonus_index. Get_Coin_Regen_Limit adds
	/// Progression.extra_limit_increase on top, so at index 0 the cap is 40 plus that extra.
	/// </summary>
	public static  int[] bonus_coin_regen_limit = new int[]{40, 50, 55, 60, 65, 70, 75};

	public static  int[] bonus_coin_shower_amount = new int[]{8, 10, 11, 12, 13, 14, 15};

	public static  int[] giant_coin_prize_spawn_distance_multiplier = new int[]{0, 5, 6, 7, 8, 9, 10};

	/// <summary>
	/// The indexes below are loaded from player prefs by Set_All_Bonus_Indexes. They are static, so
	/// they keep their values across scene loads until the next refresh.
	/// </summary>
	public static  int coin_regen_bonus_index;

	public static  int coin_walls_bonus_index;

	public static  int special_coin_value_bonus_index;

	public static  int drop_frequency_bonus_index;

	public static  int save_from_sides_bonus_index;

	public static  int regen_limit_bonus_index;

	public static  int coin_shower_bonus_index;

	public static  int giant_coin_prize_bonus_index;

	/// <summary>
	/// Holds the stored pref value itself, not a table index, and counts as unlocked when it is
	/// above zero.
	/// </summary>
	public static  int bonus_xp_for_prizes_and_special_coins;

	/// <summary>
	/// Number of the nine bonus values above zero at the last Set_All_Bonus_Indexes call, from 0 to
	/// 9.
	/// </summary>
	public static  int initial_bonuses_unlocked;

	public Transform TRANS_COIN_SPAWNER;

	public GameObject PREFAB_GOLD_COIN;

	public GameObject PREFAB_GOLD_COIN_W_BOX;

	/// <summary>
	/// Set per scene in the inspector. Awake copies it into the static game_type.
	/// </summary>
	public string game_type_passed_in = "GameSelection";

	private int m_dot_arrow_count;

	public GameObject OBJ_NO_COINS_ARROWS_PARENT;

	private int m_no_coins_arrow_count;

	public GameObject OBJ_FLOOR_BUTTON;

	public GameObject OBJ_PLOW;

	public GameObject[] COIN_DROP_LOCATION_OBJECTS;

	/// <summary>
	/// Drop_Coin refuses hits with z below this unless the touched object is the floor button or
	/// the plow. Button_Down clamps z to at least 0.7 before calling Drop_Coin.
	/// </summary>
	private float MINIMUM_SPAWN_POSITION_Z = 0.6f;

	/// <summary>
	/// Used as a symmetric bound: Button_Down clamps hit x into [-0.55, 0.55].
	/// </summary>
	public float MINIMUM_SPAWN_POSITION_X = 0.55f;

	public GameObject OBJ_T_TAP_HERE;

	/// <summary>
	/// Length of the window in which one dot stays used after a drop. Start_Game_Script multiplies
	/// it by Time.timeScale, so at speed 0.9 it becomes 3.6 game seconds, which Time.time covers in
	/// 4 real seconds.
	/// </summary>
	private float COIN_LIMIT_DURATION = 4;

	/// <summary>
	/// Ring buffer holding the Time.time of the last four drops. It is re-seeded with
	/// -COIN_LIMIT_DURATION at start so every slot already counts as expired at time 0.
	/// </summary>
	private float[] a_coin_dropped_times = new float[]{-4,-4,-4,-4};

	/// <summary>
	/// Next ring slot to overwrite, which is also the oldest drop. If that slot is still inside the
	/// window, all four recent drops are, and Drop_Coin rejects the tap.
	/// </summary>
	private int m_droped_time_index;

	/// <summary>
	/// Dots still available: MAX_COINS_DROPPED minus the drops inside the window. Recomputed every
	/// frame by Coins_Dropped_Limiting.
	/// </summary>
	private int m_dropped_coins_count;

	private int MAX_COINS_DROPPED = 4;

	/// <summary>
	/// One renderer per dot. Only the first m_dropped_coins_count are enabled.
	/// </summary>
	public Renderer[] A_COIN_DOT_RENDERERS;

	public TextMesh TEXT_REGEN_TIMER;

	public GameObject[] OBJ_HOLE_FILLER_FLOOR;

	/// <summary>
	/// Barrier travel along local z: -1 is fully raised, 1.2 fully lowered, and the speed is 1 unit
	/// per game second, so a full rise takes 2.2 game seconds.
	/// </summary>
	private float HOLE_FILLERS_ACTIVE_POSITION_Z = -1;

	private float HOLE_FILLERS_INACTIVE_POSITION_Z = 1.2f;

	private float HOLE_FILLERS_MOVE_SPEED = 1;

	/// <summary>
	/// Time.time of the last Fill_Holes_Start. Hole_Filling lowers the barriers once
	/// bonus_barrier_duration game seconds have passed since then.
	/// </summary>
	private float m_hole_fillers_start_time;

	public Transform TRANS_HOLE_FILLERS;

	/// <summary>
	/// At most one of these two flags is true. When both are false, Hole_Filling only checks
	/// whether a raised barrier has expired.
	/// </summary>
	private bool m_hole_fillers_rising;

	private bool m_hole_fillers_dropping;

	public TutorialPopup S_TUTORIAL_POPUP;

	/// <summary>
	/// Not serialized; Start fills it in if the persistent selection object exists in the scene.
	/// </summary>
	[NonSerialized]
	public PersistentGameSelected persistentGameSelected;// = null
	
	public GameObject ui_parent;
	
	public GameObject collection_bar;
	
	public GameObject options_background;
	
	public GameObject options_menu;
	
	public GameObject camera;
	
	public GameObject star_dots;
	
	public GameObject prize_info;
	
	public GameObject coinstore_button;
	
	public GameObject menu_button;
	
	public GameObject tap_here;
	
	/// <summary>
	/// Static, so it survives scene loads. adjust_to_aspect_ratio sets it only when a known size
	/// matches.
	/// </summary>
	public static  DEVICE_RESOLUTION m_resolution;
	
	/// <summary>
	/// Time.time of the back press that opened the options menu. A press within 0.3 seconds of it
	/// does not leave the scene.
	/// </summary>
	private float hit_back_button;

	private Component m_flurry;

	/// <summary>
	/// Number of running No_Coin_Dots_SFX instances, capped at two.
	/// </summary>
	private int m_no_dots_sfx_count;

	private bool m_tap_here_flashing_allowed = true;

	/// <summary>
	/// Taps counted by Drop_Coin. They decide whether the tap-here hint is scheduled to flash
	/// again.
	/// </summary>
	private int m_total_taps;

	/// <summary>
	/// When true, Drop_Coin spawns the spawner's giant special coin instead of a gold coin and
	/// saves special coins right away.
	/// </summary>
	private bool m_dropping_all_giant_coins;

	/// <summary>
	/// Last whole second at which Regenerate_Coins acted. It keeps the sound and the coin grant
	/// from firing more than once in the frames of the same second.
	/// </summary>
	private int m_last_update_time;

	/// <summary>
	/// Publishes this instance as game_script, copies the inspector theme into game_type and stores
	/// it as the last game played, all before any Start runs.
	/// </summary>
	public virtual void  Awake (){
		game_script = this;
		game_type = game_type_passed_in;
		sTools.Set_Pref("last_game_played", game_type);
	}
	
	/// <summary>
	/// Fits the UI first, then starts this script, the UI, collections, player and progression.
	/// Short waits place the welcome screen, spawner and tutorial in later frames, in this order.
	/// It then links billing and, on the first run, restores purchases. Last, it looks up the
	/// analytics object.
	/// </summary>
	public virtual IEnumerator  Start (){
		adjust_to_aspect_ratio();
		game_script.Start_Game_Script();
		ingameui_script.Start_In_Game_User_Interface_Behavior();
		collections_manager_script.Start_CM();
		pan_player_script.StartCoroutine_Auto(pan_player_script.Start_Pan_Player());
		progression_script.StartCoroutine_Auto(progression_script.Start_Progression());
		yield return new WaitForSeconds(0.01f);
		welcome_screen_script.Start_Welcome_Screen();
		yield return new WaitForSeconds(0.01f);
		spawner_script.StartCoroutine_Auto(spawner_script.Start_Spawner());
		yield return new WaitForSeconds(0.01f);
		tutorial_popup_script.Start_Tutorial_Script();
		// The selection object is looked up by its instantiated clone name. Update writes to it
		// when the back key leaves the scene.
		GameObject game_selected_obj = GameObject.Find("PersistentGameSelected(Clone)");

		if (game_selected_obj)
			persistentGameSelected = (PersistentGameSelected) game_selected_obj.GetComponent("PersistentGameSelected");

		IAB_script.connect_references();

		// A pref of 0 means this install has never restored purchases. The flag is set only after
		// the restore call, so a run that ends during the 3-second wait tries again next launch.
		var fresh_install = sTools.Get_Pref("Christmas_not_a_fresh_install", 0);

		if (fresh_install == 0) {
			yield return new WaitForSeconds(3);
			IABAndroid.restoreTransactions();
			sTools.Set_Pref("Christmas_not_a_fresh_install", 1);
		}

		// m_flurry stays null if the object is absent, and OnApplicationPause then skips session
		// calls.
		GameObject Flurry_Object = GameObject.Find("Flurry(Clone)");
		if (Flurry_Object)
			m_flurry = Flurry_Object.GetComponent("Flurry");
		else
			Debug.Log("Flurry Object Not Setup");
	}

	/// <summary>
	/// Ends the analytics session when the app is paused and starts a new one when it resumes, but
	/// only if Start found the analytics component.
	/// </summary>
	public virtual void OnApplicationPause(bool pause) {
		if (pause) {
			if (m_flurry)
				FlurryAndroid.onEndSession();
		} else
			if (m_flurry)
				FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY");
	}
	
	/// <summary>
	/// Classifies the screen into one DEVICE_RESOLUTION, then applies hand-tuned positions, scales,
	/// camera settings and collection scroll bounds for that resolution and the current theme. Each
	/// no-ads block shifts the layout again for should_show_ads being false. Every write of
	/// COLLECTION_SCROLL_BOUNDRY_MIN_Y is paired with setting the collections manager's local y to
	/// the same value, so keep the pair equal when changing either.
	/// </summary>
	public virtual void  adjust_to_aspect_ratio (){
		float width = UnityEngine.Screen.width;
		float height = UnityEngine.Screen.height;
		float aspect_ratio = width / height;
		
		// A branch matches on the exact pixel size or on the exact float width/height, so another
		// size with the same ratio lands in the same branch. For example, 480x854 gives 0.5620609.
		// The first match wins; an unmatched screen only logs and keeps m_resolution's earlier
		// value.
		if ((width == 320 && height == 480) || aspect_ratio == 0.6666667f) {	
			Debug.Log("HTC Legend 320x480, AspectRatio: " + aspect_ratio);
			m_resolution = DEVICE_RESOLUTION.LEGEND_320x480;
		} else if ((width == 480 && height == 800) || aspect_ratio == 0.6f) {	
			Debug.Log("NexusOne 480x800, AspectRatio: " + aspect_ratio);	
			m_resolution = DEVICE_RESOLUTION.NEXUS_480x800;
		} else if ((width == 480 && height == 854) || aspect_ratio == 0.5620609f) {	
			Debug.Log("Motorola Droid 480x854, AspectRatio: " + aspect_ratio);
			m_resolution = DEVICE_RESOLUTION.DROID_480x854;
		} else if ((width == 600 && height == 1024) || aspect_ratio == 0.5859375f) {
			Debug.Log("TegraTablet 600x1024, AspectRatio: " + aspect_ratio);
			m_resolution = DEVICE_RESOLUTION.TEGRA_600x1024;
		} else if ((width == 800 && height == 1280) || aspect_ratio == 0.625f) {
			Debug.Log("Motorola XOOM 800x1280, AspectRatio: " + aspect_ratio);
			m_resolution = DEVICE_RESOLUTION.XOOM_800x1280;				
		} else if ((width == 540 && height == 960) || aspect_ratio == 0.5625f) {
			Debug.Log("Motorola Atrix 540x960, AspectRatio: " + aspect_ratio);
			m_resolution = DEVICE_RESOLUTION.ATRIX_540x960;

		} else if ((width == 768 && height == 1366) || aspect_ratio == 0.5622255f) {
			Debug.Log("Hardkernel ODROID-T 768x1366, AspectRatio: " + aspect_ratio);
			m_resolution = DEVICE_RESOLUTION.ODROID_768x1366;
			
		} else if ((width == 240 && height == 320) || aspect_ratio == 0.75f) {
			Debug.Log("ARCHOS-28 240x320, AspectRatio: " + aspect_ratio);
			m_resolution = DEVICE_RESOLUTION.ARCHOS28_240x320;

		} else
			Debug.Log("No match found for " + width + "x" + height + ", Aspect Ratio" + aspect_ratio);
		
		// The three tallest ratios, about 0.562 to 0.5625, share one layout: a 63-degree field of
		// view, then per-theme offsets.
		if ((m_resolution == DEVICE_RESOLUTION.DROID_480x854) || (m_resolution == DEVICE_RESOLUTION.ATRIX_540x960) || (m_resolution == DEVICE_RESOLUTION.ODROID_768x1366))
		{
			UnityEngine.Camera.mainCamera.fieldOfView = 63f;
			
			// This branch sets ui_parent's world y at 0.0486, but its no-ads block sets local y at
			// 0.24 instead. ADS_SELECTED_BACKGROUND_POS_Y_* index 0 is written for the layout with
			// ads, and index 1 only inside no-ads blocks.
			if (game_type == "Christmas") {
				ui_parent.transform.position = new Vector3(
		                   ui_parent.transform.position.x,
		                   0.04858314f,
		                   ui_parent.transform.position.z);
				ui_parent.transform.localScale = new Vector3(
		                   0.382f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
				
				collection_bar.transform.localPosition = new Vector3(
	                   collection_bar.transform.localPosition.x,
	                   1.35f,
	                   collection_bar.transform.localPosition.z);
				
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MIN_Y = 0.37f;
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.5f;
				collections_manager_script.transform.localPosition = new Vector3(
		                   collections_manager_script.transform.localPosition.x,
		                   0.37f,
		                   collections_manager_script.transform.localPosition.z);
				
				options_background.transform.localScale = new Vector3(
		                   options_background.transform.localScale.x,
		                   2.15f,
		                   options_background.transform.localScale.z);
				
				collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_CHRISTMAS[0] = -0.09411369f;
				
				if (!should_show_ads)
				{
					// Without ads the machine camera angle is set to 45 degrees on x. The other
					// branches use 43, 44 or 45 depending on resolution and theme.
					ingameui_script.CAMERA_ANGLE_MACHINE = new Vector3(45,0,0);
					ui_parent.transform.localPosition = new Vector3(
		                   ui_parent.transform.localPosition.x,
		                   0.24f,
		                   ui_parent.transform.localPosition.z);
					
					ui_parent.transform.localScale = new Vector3(
		                   0.374f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
					
					star_dots.transform.localPosition = new Vector3(
		                   star_dots.transform.localPosition.x,
		                   0.8f,
		                   star_dots.transform.localPosition.z);
					
					collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_CHRISTMAS[1] = -0.2034333f;
					
					collection_bar.transform.localPosition = new Vector3(
		                   collection_bar.transform.localPosition.x,
		                   1.356f,
		                   collection_bar.transform.localPosition.z);
				}
			}
			else if (game_type == "Easter")
			{
				ui_parent.transform.position = new Vector3(
		                   ui_parent.transform.position.x,
		                   0.1f,
		                   ui_parent.transform.position.z);
				ui_parent.transform.localScale = new Vector3(
		                   0.38f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
				
				collection_bar.transform.localPosition = new Vector3(
		                   collection_bar.transform.localPosition.x,
		                   1.34f,
		                   collection_bar.transform.localPosition.z);
				
				// Every collection_bar scale write in this method uses a negative x, so the bar
				// stays mirrored.
				collection_bar.transform.localScale = new Vector3(
		                   -0.31f,
		                   collection_bar.transform.localScale.y,
		                   collection_bar.transform.localScale.z);
				
				collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_EASTER[0] = -0.099439f;
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MIN_Y = 0.87f;
				
				collections_manager_script.transform.localPosition = new Vector3(
		                   collections_manager_script.transform.localPosition.x,
		                   0.87f,
		                   collections_manager_script.transform.localPosition.z);
				
				options_background.transform.localScale = new Vector3(
		                   options_background.transform.localScale.x,
		                   2.15f,
		                   options_background.transform.localScale.z);
				
				if (!should_show_ads)
				{
					collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_EASTER[1] = -0.1710334f;
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.40433f;
				}
			}
			else if (game_type == "Valentines")
			{
				ui_parent.transform.position = new Vector3(
		                   ui_parent.transform.position.x,
		                   0.1f,
		                   ui_parent.transform.position.z);
				ui_parent.transform.localScale = new Vector3(
		                   0.38f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
				
				collection_bar.transform.localPosition = new Vector3(
		                   collection_bar.transform.localPosition.x,
		                   1.34f,
		                   collection_bar.transform.localPosition.z);
				
				collection_bar.transform.localScale = new Vector3(
		                   -0.31f,
		                   collection_bar.transform.localScale.y,
		                   collection_bar.transform.localScale.z);
				
				collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_VALENTINE[0] = -0.057f;
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MIN_Y = 0.87f;
				collections_manager_script.transform.localPosition = new Vector3(
		                   collections_manager_script.transform.localPosition.x,
		                   0.87f,
		                   collections_manager_script.transform.localPosition.z);
				
				options_background.transform.localScale = new Vector3(
		                   options_background.transform.localScale.x,
		                   2f,
		                   options_background.transform.localScale.z);
				
				if (!should_show_ads)
				{
					collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_VALENTINE[1] = -0.1710334f;
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.40433f;
				}
			}
		}
		else if (m_resolution == DEVICE_RESOLUTION.LEGEND_320x480)
		{			
			// Smallest-ratio layout (320x480 class): wider ui_parent and collection bar, with
			// options background x scale 2 for all three themes.
			if (game_type == "Christmas") {					
				ui_parent.transform.localScale = new Vector3(
		                   0.437f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
				
				collection_bar.transform.localScale = new Vector3(
		                   -0.355f,
		                   collection_bar.transform.localScale.y,
		                   collection_bar.transform.localScale.z);
				
				collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_CHRISTMAS[0] = -0.025f;
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.55f;
				
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MIN_Y = 0.32f;
				collections_manager_script.transform.localPosition = new Vector3(
		                   collections_manager_script.transform.localPosition.x,
		                   0.32f,
		                   collections_manager_script.transform.localPosition.z);
				
				options_background.transform.localScale = new Vector3(
		                   2f,
		                   options_background.transform.localScale.y,
		                   options_background.transform.localScale.z);

				if (!should_show_ads)
				{
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.452337f;
					ingameui_script.CAMERA_ANGLE_MACHINE = new Vector3(45,0,0);
					
					ui_parent.transform.localPosition = new Vector3(
		                   ui_parent.transform.localPosition.x,
		                   0.145f,
		                   ui_parent.transform.localPosition.z);
					
					ui_parent.transform.localScale = new Vector3(
		                   0.427f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
					
					star_dots.transform.localPosition = new Vector3(
		                   star_dots.transform.localPosition.x,
		                   0.65f,
		                   star_dots.transform.localPosition.z);
					
					collection_bar.transform.localPosition = new Vector3(
		                   collection_bar.transform.localPosition.x,
		                   1.305f,
		                   collection_bar.transform.localPosition.z);
				}
			} else if (game_type == "Easter") {
					// Easter's no-ads block below moves the coin store, menu button and tap-here
					// label to absolute local positions. The same three vectors recur in the
					// 600x1024 and 800x1280 Easter blocks.
					collection_bar.transform.localScale = new Vector3(
		                   -0.355f,
		                   collection_bar.transform.localScale.y,
		                   collection_bar.transform.localScale.z);
				collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_EASTER[0] = 0.0013f;
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MIN_Y = 0.85f;
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 4.1f;
				
				// based on this scroll min max and the position of the menu holders lists
				collections_manager_script.transform.localPosition = new Vector3(
		                   collections_manager_script.transform.localPosition.x,
		                   0.85f,
		                   collections_manager_script.transform.localPosition.z);
				
					options_background.transform.localScale = new Vector3(
		                   2f,
		                   options_background.transform.localScale.y,
		                   options_background.transform.localScale.z);
				
				if (!should_show_ads)
				{
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.93824f;
					
					ingameui_script.CAMERA_ANGLE_MACHINE = new Vector3(44,0,0);
					
					
					ui_parent.transform.localPosition = new Vector3(
		                   ui_parent.transform.localPosition.x,
		                   0.125f,
		                   ui_parent.transform.localPosition.z);
					
					ui_parent.transform.localScale = new Vector3(
		                   0.41f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
					
					coinstore_button.transform.localPosition = new Vector3(-1.940453f,-0.3857257f,-0.0264456f);
					menu_button.transform.localPosition = new Vector3(-1.590337f,-0.2601861f,1.514512f);
					tap_here.transform.localPosition = new Vector3(-2.610327f,-0.2592291f,1.820073f);
				}
			}
			else if (game_type == "Valentines")
			{
				collection_bar.transform.localScale = new Vector3(
		                   -0.345f,
		                   collection_bar.transform.localScale.y,
		                   collection_bar.transform.localScale.z);
				
				collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_VALENTINE[0] = -0.009579599f;
				
				options_background.transform.localScale = new Vector3(
		                   2f,
		                   options_background.transform.localScale.y,
		                   options_background.transform.localScale.z);
				
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MIN_Y = 0.8f;
				
				// based on this scroll min max and the position of the menu holders lists
				collections_manager_script.transform.localPosition = new Vector3(
		                   collections_manager_script.transform.localPosition.x,
		                   0.8f,
		                   collections_manager_script.transform.localPosition.z);
				
				if (!should_show_ads)
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.451928f;
			}
		}
		else if (m_resolution == DEVICE_RESOLUTION.TEGRA_600x1024)
		{		
			// For 600x1024, ui_parent, collection bar and collections manager scales are set
			// before the theme split and apply to every theme.
			ui_parent.transform.localScale = new Vector3(
		                   0.385f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
			
			collection_bar.transform.localScale = new Vector3(
		                   -0.31f,
		                   collection_bar.transform.localScale.y,
		                   collection_bar.transform.localScale.z);
			
			collections_manager_script.transform.localScale = new Vector3(
		                   0.31f,
		                   collections_manager_script.transform.localScale.y,
		                   collections_manager_script.transform.localScale.z);
			
			if (game_type == "Christmas") {
				collection_bar.transform.localPosition = new Vector3(
		                   collection_bar.transform.localPosition.x,
		                   1.31f,
		                   collection_bar.transform.localPosition.z);
				
				collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_CHRISTMAS[0] = -0.03028561f;
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.54316f;

				// The no-ads block overrides the max scroll bound set just above with a smaller
				// one. Most other no-ads blocks that write the max bound do the same.
				if (!should_show_ads)
				{
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.44456f;
					ingameui_script.CAMERA_ANGLE_MACHINE = new Vector3(45,0,0);
					
					ui_parent.transform.localPosition = new Vector3(
		                   ui_parent.transform.localPosition.x,
		                   0.145f,
		                   ui_parent.transform.localPosition.z);
					
					ui_parent.transform.localScale = new Vector3(
		                   0.376f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
					
					star_dots.transform.localPosition = new Vector3(
		                   star_dots.transform.localPosition.x,
		                   0.65f,
		                   star_dots.transform.localPosition.z);
				}
			}
			else if (game_type == "Easter")
			{
				collection_bar.transform.localPosition = new Vector3(
		                   collection_bar.transform.localPosition.x,
		                   1.33f,
		                   collection_bar.transform.localPosition.z);
				
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 4.095647f;

				if (!should_show_ads)
				{
					ingameui_script.CAMERA_ANGLE_MACHINE = new Vector3(44,0,0);
					
					ui_parent.transform.localPosition = new Vector3(
		                   ui_parent.transform.localPosition.x,
		                   0.125f,
		                   ui_parent.transform.localPosition.z);
					
					ui_parent.transform.localScale = new Vector3(
		                   0.376f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
					
					coinstore_button.transform.localPosition = new Vector3(-1.940453f,-0.3857257f,-0.0264456f);
					menu_button.transform.localPosition = new Vector3(-1.590337f,-0.2601861f,1.514512f);
					tap_here.transform.localPosition = new Vector3(-2.610327f,-0.2592291f,1.820073f);
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.946047f;
				}
			}
			else if (game_type == "Valentines")
			{
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.575348f;

				if (!should_show_ads)
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.444448f;
			}
		}
		else if (m_resolution == DEVICE_RESOLUTION.XOOM_800x1280)
		{
			// For 800x1280, the collection bar's x scale is shared; each theme then sets its own
			// options background width.
			collection_bar.transform.localScale = new Vector3(
		                   -0.33f,
		                   collection_bar.transform.localScale.y,
		                   collection_bar.transform.localScale.z);
			
			if (game_type == "Christmas") {
				options_background.transform.localScale = new Vector3(
		                   1.9f,
		                   options_background.transform.localScale.y,
		                   options_background.transform.localScale.z);
				
				collection_bar.transform.localPosition = new Vector3(
		                   collection_bar.transform.localPosition.x,
		                   1.31f,
		                   collection_bar.transform.localPosition.z);
				
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.54316f;
				
				ui_parent.transform.localScale = new Vector3(
		                   0.41f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);

				if (!should_show_ads)
				{
					ingameui_script.CAMERA_ANGLE_MACHINE = new Vector3(45,0,0);
					
					ui_parent.transform.localPosition = new Vector3(
		                   ui_parent.transform.localPosition.x,
		                   0.145f,
		                   ui_parent.transform.localPosition.z);
					
					ui_parent.transform.localScale = new Vector3(
		                   0.4f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
					
					star_dots.transform.localPosition = new Vector3(
		                   star_dots.transform.localPosition.x,
		                   0.65f,
		                   star_dots.transform.localPosition.z);
					
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.43946f;
				}
			}
			else if (game_type == "Easter")
			{
				options_background.transform.localScale = new Vector3(
		                   1.9f,
		                   options_background.transform.localScale.y,
		                   options_background.transform.localScale.z);
				
				collection_bar.transform.localPosition = new Vector3(
		                   collection_bar.transform.localPosition.x,
		                   1.33f,
		                   collection_bar.transform.localPosition.z);
				
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 4.095647f;

				if (!should_show_ads)
				{
					ingameui_script.CAMERA_ANGLE_MACHINE = new Vector3(44,0,0);
					
					ui_parent.transform.localPosition = new Vector3(
		                   ui_parent.transform.localPosition.x,
		                   0.125f,
		                   ui_parent.transform.localPosition.z);
					
					ui_parent.transform.localScale = new Vector3(
		                   0.4f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
					
					coinstore_button.transform.localPosition = new Vector3(-1.940453f,-0.3857257f,-0.0264456f);
					menu_button.transform.localPosition = new Vector3(-1.590337f,-0.2601861f,1.514512f);
					tap_here.transform.localPosition = new Vector3(-2.610327f,-0.2592291f,1.820073f);
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.946047f;
				}
			}
			else if (game_type == "Valentines")
			{
				options_background.transform.localScale = new Vector3(
		                   1.8f,
		                   options_background.transform.localScale.y,
		                   options_background.transform.localScale.z);

				if (!should_show_ads)
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.451929f;
			}
		}
		else if (m_resolution == DEVICE_RESOLUTION.ARCHOS28_240x320)
		{
			// For 240x320, the options background width is shared. Each theme sets its own field
			// of view (57 for Christmas, 55 otherwise), world y of -0.16 for ui_parent, collection
			// bar and options menu scale.
			options_background.transform.localScale = new Vector3(
		                   2.25f,
		                   options_background.transform.localScale.y,
		                   options_background.transform.localScale.z);
			
			if (game_type == "Christmas") {
				UnityEngine.Camera.mainCamera.fieldOfView = 57f;
				
				ui_parent.transform.localScale = new Vector3(
		                   0.474f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
				
				ui_parent.transform.position = new Vector3(
		                   ui_parent.transform.position.x
		                   ,-0.16f,
		                   ui_parent.transform.position.z);
				
				collection_bar.transform.localPosition = new Vector3(
		                   collection_bar.transform.localPosition.x,
		                   1.255f,
		                   collection_bar.transform.localPosition.z);
				
				collection_bar.transform.localScale = new Vector3(
		                   -0.375f,
		                   collection_bar.transform.localScale.y,
		                   collection_bar.transform.localScale.z);
				
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.6f;
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MIN_Y = 0.25f;
				
				collections_manager_script.transform.localPosition = new Vector3(
		                   collections_manager_script.transform.localPosition.x,
		                   0.25f,
		                   collections_manager_script.transform.localPosition.z);
				
				collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_CHRISTMAS[0] = 0.02112535f;
				options_menu.transform.localScale = new Vector3(0.98f,0.95f,1);
				
				if (!should_show_ads)
				{
					ingameui_script.CAMERA_ANGLE_MACHINE = new Vector3(45,0,0);
					
					ui_parent.transform.localPosition = new Vector3(
		                   ui_parent.transform.localPosition.x,
		                   0.04f,
		                   ui_parent.transform.localPosition.z);
					
					ui_parent.transform.localScale = new Vector3(
		                   0.462f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
					
					star_dots.transform.localPosition = new Vector3(
		                   star_dots.transform.localPosition.x,
		                   0.65f,
		                   star_dots.transform.localPosition.z);
					
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.43946f;
				}

			}
			else if (game_type == "Easter")
			{
				UnityEngine.Camera.mainCamera.fieldOfView = 55f;
				
				ui_parent.transform.localScale = new Vector3(
		                   0.43f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
				
				ui_parent.transform.position = new Vector3(
		                   ui_parent.transform.position.x
		                   ,-0.16f,
		                   ui_parent.transform.position.z);
				
				collection_bar.transform.localPosition = new Vector3(
		                   collection_bar.transform.localPosition.x,
		                   1.25f,
		                   collection_bar.transform.localPosition.z);
				
				collection_bar.transform.localScale = new Vector3(
		                   -0.36f,
		                   collection_bar.transform.localScale.y,
		                   collection_bar.transform.localScale.z);
				
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 4.2f;
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MIN_Y = 0.75f;
				collections_manager_script.transform.localPosition = new Vector3(
		                   collections_manager_script.transform.localPosition.x,
		                   0.75f,
		                   collections_manager_script.transform.localPosition.z);
				
				collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_EASTER[0] = 0.086f;
				options_menu.transform.localScale = new Vector3(0.9f,0.91f,1);

				if (!should_show_ads) {
					collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_EASTER[1] = -0.07694875f;
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 4f;
				}
				
			}
			else if (game_type == "Valentines")
			{
				UnityEngine.Camera.mainCamera.fieldOfView = 55f;
				
				ui_parent.transform.localScale = new Vector3(
		                   0.43f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
				
				ui_parent.transform.position = new Vector3(
		                   ui_parent.transform.position.x
		                   ,-0.16f,
		                   ui_parent.transform.position.z);
				
				collection_bar.transform.localPosition = new Vector3(
		                   collection_bar.transform.localPosition.x,
		                   1.21f,
		                   collection_bar.transform.localPosition.z);
				
				collection_bar.transform.localScale = new Vector3(
		                   -0.35f,
		                   collection_bar.transform.localScale.y,
		                   collection_bar.transform.localScale.z);
				
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.65f;
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MIN_Y = 0.7f;
				collections_manager_script.transform.localPosition = new Vector3(
		                   collections_manager_script.transform.localPosition.x,
		                   0.7f,
		                   collections_manager_script.transform.localPosition.z);
				
				collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_VALENTINE[0] = 0.06f;
				options_menu.transform.localScale = new Vector3(2.2f,2.3f,2.5f);
				
				if (!should_show_ads)
				{
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.55f;
					collections_manager_script.ADS_SELECTED_BACKGROUND_POS_Y_VALENTINE[1] = -0.05965577f;
				}
			}
		}
		else if (m_resolution == DEVICE_RESOLUTION.NEXUS_480x800)
		{
			// For 480x800, only Christmas and Easter change anything. Valentines keeps the scene's
			// default layout.
			if (game_type == "Christmas") {
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.55f;
				
				if (!should_show_ads)
				{
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.4378f;
					ingameui_script.CAMERA_ANGLE_MACHINE = new Vector3(45,0,0);
					
					ui_parent.transform.localPosition = new Vector3(
		                   ui_parent.transform.localPosition.x,
		                   0.15f,
		                   ui_parent.transform.localPosition.z);
					
					ui_parent.transform.localScale = new Vector3(
		                   0.384f,
		                   ui_parent.transform.localScale.y,
		                   ui_parent.transform.localScale.z);
					
					star_dots.transform.localPosition = new Vector3(
		                   star_dots.transform.localPosition.x,
		                   0.65f,
		                   star_dots.transform.localPosition.z);
				}
			} else if (game_type == "Easter") {
				collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 4.1f;
				
				if (!should_show_ads)
				{
					collections_manager_script.COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.952101f;
					
					// Easter without ads on this resolution moves only the y of the coin store and
					// menu buttons, keeping their x and z, and sets tap_here absolutely.
					ingameui_script.CAMERA_ANGLE_MACHINE = new Vector3(43,0,0);
					
					ui_parent.transform.localPosition = new Vector3(
		                   ui_parent.transform.localPosition.x,
		                   0.185f,
		                   ui_parent.transform.localPosition.z);
					
					ui_parent.transform.localScale = new Vector3(0.38f,ui_parent.transform.localScale.y,ui_parent.transform.localScale.z);
					
					coinstore_button.transform.localPosition = new Vector3(
		                   coinstore_button.transform.localPosition.x,
		                   -0.4551427f,
		                   coinstore_button.transform.localPosition.z);
					
					menu_button.transform.localPosition = new Vector3(
		                   menu_button.transform.localPosition.x,
		                   -0.35f,
		                   menu_button.transform.localPosition.z);
					
					tap_here.transform.localPosition = new Vector3(-2.610326f,-0.3217917f,1.768719f);
				}

			}
		}

	}
	
	/// <summary>
	/// Places the camera at the menu with x at -7, sets the speed and time step, loads the save,
	/// re-seeds the drop-time ring and starts the tap-here hint. It also restyles the hole-filler
	/// floors per theme. Start calls it first after the layout step.
	/// </summary>
	public virtual void  Start_Game_Script (){
		ingameui_script.Reset_Camera_To_Menu();
		
		int i;

		var vector = ingameui_script.TRANS_CAMERA.position;
		vector.x = -7;
		ingameui_script.TRANS_CAMERA.position = vector;
		
		// Marks editor runs; Game_Script_Tapping then skips Input.GetTouch and uses an empty
		// Touch.
		testing_in_editor = SystemInfo.deviceUniqueIdentifier == "UnityEditor";
		
		// Must run before COIN_LIMIT_DURATION is scaled below, because that step reads the
		// Time.timeScale it sets.
		Set_Platform_Dependent_Timesteps();
		
		Fetch_And_Set_Save_Game_From_Player_Prefs();
		
		TEXT_REGEN_TIMER.renderer.material.color = Color.black;
		// A render queue of 10000 draws the timer text after normal scene geometry.
		TEXT_REGEN_TIMER.renderer.material.renderQueue = 10000;
		
		// With generation 4, 4 × 0.9 gives 3.6. The ring is then filled with -3.6, so at Time.time
		// 0 every slot satisfies 0 - (-3.6) >= 3.6 and all four dots show.
		COIN_LIMIT_DURATION *= Time.timeScale;
		
		for (i = 0; i < a_coin_dropped_times.Length; i++)
			a_coin_dropped_times[i] = -COIN_LIMIT_DURATION;
		
		StartCoroutine_Auto(Tap_Here_Flashing(true));
		
		// Each floor gets a white VertexLit material with a white emission color for Christmas and
		// green for Easter. Valentines floors get no emission color set.
		for (i = 0; i < OBJ_HOLE_FILLER_FLOOR.Length; i++) {
			OBJ_HOLE_FILLER_FLOOR[i].renderer.material.color = Color.white;
			OBJ_HOLE_FILLER_FLOOR[i].renderer.material.shader = Shader.Find("VertexLit");
			
			if (game_type == "Christmas")
				OBJ_HOLE_FILLER_FLOOR[i].renderer.material.SetColor("_Emission", Color.white);
			else if (game_type == "Easter")
				OBJ_HOLE_FILLER_FLOOR[i].renderer.material.SetColor("_Emission", Color.green);
		}
	}
	
	/// <summary>
	/// Loads the per-theme coin total, creating it on first play with a default: the current regen
	/// cap for Christmas, 200 for Easter, 125 for Valentines. It then refreshes the bonus indexes
	/// and loads the theme's XP.
	/// </summary>
	public virtual void  Fetch_And_Set_Save_Game_From_Player_Prefs (){

		if (game_type == "Christmas") {

			// The Christmas default reads regen_limit_bonus_index before Set_All_Bonus_Indexes
			// below refreshes it, so it uses whatever index was loaded earlier, or 0 in a fresh
			// process.
			if (!PlayerPrefs.HasKey(game_type + "_total_coins"))
				PlayerPrefs.SetInt(game_type + "_total_coins", Get_Coin_Regen_Limit());

			player_coins = sTools.Get_Pref(game_type + "_total_coins", Get_Coin_Regen_Limit());

		} else if (game_type == "Easter") {

			if (!PlayerPrefs.HasKey(game_type + "_total_coins"))
				PlayerPrefs.SetInt(game_type + "_total_coins", 200);

			player_coins = sTools.Get_Pref(game_type + "_total_coins", 200);

		} else if (game_type == "Valentines") {

			if (!PlayerPrefs.HasKey(game_type + "_total_coins"))
				PlayerPrefs.SetInt(game_type + "_total_coins", 125);

			player_coins = sTools.Get_Pref(game_type + "_total_coins", 125);
		}

		// Must follow the coin load. Other code reads the indexes and initial_bonuses_unlocked
		// only after this.
		Set_All_Bonus_Indexes();
		
		Progression.current_xp = sTools.Get_Pref(game_type + "_current_xp", 0);
	}

	/// <summary>
	/// Sets the unpaused speed and fixed physics step for the device generation; generation 4 gives
	/// 0.9 and 0.023 s. Other generations leave both as they were, and timeScale is then set from
	/// the current unpaused speed.
	/// </summary>
	public virtual void  Set_Platform_Dependent_Timesteps (){
		if (device_generation == 1) {
			unpaused_game_speed = 0.72f;
			Time.fixedDeltaTime = 0.031f;
		} else if (device_generation == 2) {
			unpaused_game_speed = 0.8f;
			Time.fixedDeltaTime = 0.03f;
		} else if (device_generation == 3) {
			unpaused_game_speed = 0.9f;
			Time.fixedDeltaTime = 0.028f;
		} else if (device_generation == 4) {
			unpaused_game_speed = 0.9f;
			Time.fixedDeltaTime = 0.023f;
		}
		
		Time.timeScale = unpaused_game_speed;
	}
	
	public virtual void  Coin_Shower (){
		spawner_script.StartCoroutine_Auto(spawner_script.Coin_Shower());
	}
	
	/// <summary>
	/// Waits a quarter second of game time, then has the spawner spawn the giant coin.
	/// </summary>
	public virtual IEnumerator  Drop_Giant_Coin (){
		yield return new WaitForSeconds(0.25f);
		spawner_script.StartCoroutine_Auto(spawner_script.Spawn_Giant_Coin());
	}
	
	/// <summary>
	/// Shows the barrier object and, unless it is already fully raised at z -1, switches it to
	/// rising, which also reverses a drop in progress. The start time is reset even when it is
	/// already raised, so a repeat call extends the barrier's time up. The sound plays half a
	/// second later.
	/// </summary>
	public virtual IEnumerator  Fill_Holes_Start (){
		TRANS_HOLE_FILLERS.gameObject.SetActiveRecursively(true);
		
		if (!(TRANS_HOLE_FILLERS.localPosition.z <= HOLE_FILLERS_ACTIVE_POSITION_Z)) {
			m_hole_fillers_dropping = false;
			m_hole_fillers_rising = true;
		}
		
		m_hole_fillers_start_time = Time.time;
		
		yield return new WaitForSeconds(0.5f);
		
		sound_script.play_character_sfx("barriers");
	}
	
	/// <summary>
	/// Called every frame by Update. It moves the barriers by deltaTime × speed toward the raised
	/// or lowered z and snaps to the end value instead of passing it. Once raised and idle, it
	/// starts lowering after bonus_barrier_duration game seconds; for example, 17 at index 0 is
	/// about 18.9 real seconds at speed 0.9.
	/// </summary>
	public virtual void  Hole_Filling (){
		float hf_move_z;
		float new_hf_z_pos;
		
		if (m_hole_fillers_rising) {
			hf_move_z = Time.deltaTime * HOLE_FILLERS_MOVE_SPEED;
			
			new_hf_z_pos = TRANS_HOLE_FILLERS.localPosition.z - hf_move_z;
			
			if (!(new_hf_z_pos > HOLE_FILLERS_ACTIVE_POSITION_Z)) {
				var vector = TRANS_HOLE_FILLERS.localPosition;
				vector.z = HOLE_FILLERS_ACTIVE_POSITION_Z;
				TRANS_HOLE_FILLERS.localPosition = vector;
				m_hole_fillers_rising = false;
			} else {
				var vector = TRANS_HOLE_FILLERS.localPosition;
				vector.z = new_hf_z_pos;
				TRANS_HOLE_FILLERS.localPosition = vector;
			}
		} else if (m_hole_fillers_dropping) {
			hf_move_z = Time.deltaTime * HOLE_FILLERS_MOVE_SPEED;


			new_hf_z_pos = TRANS_HOLE_FILLERS.localPosition.z + hf_move_z;
			
			// On reaching the lowered position the barrier object is hidden again, undoing the
			// activation in Fill_Holes_Start.
			if (!(new_hf_z_pos < HOLE_FILLERS_INACTIVE_POSITION_Z)) {
				var vector = TRANS_HOLE_FILLERS.localPosition;
				vector.z = HOLE_FILLERS_INACTIVE_POSITION_Z;
				TRANS_HOLE_FILLERS.localPosition = vector;
				m_hole_fillers_dropping = false;
				TRANS_HOLE_FILLERS.gameObject.SetActiveRecursively(false);
			} else {
				var vector = TRANS_HOLE_FILLERS.localPosition;
				vector.z = new_hf_z_pos;
				TRANS_HOLE_FILLERS.localPosition = vector;
			}
		} else {
			// Only a fully raised barrier can expire. A lowered, inactive one fails the z test, so
			// no sound or drop repeats.
			if (((!(TRANS_HOLE_FILLERS.localPosition.z > HOLE_FILLERS_ACTIVE_POSITION_Z)) && (!((Time.time - m_hole_fillers_start_time) < bonus_barrier_duration[coin_walls_bonus_index])))) {
				m_hole_fillers_dropping = true;
				
				sound_script.play_character_sfx("barriers");
			}
		}
	}
	
	/// <summary>
	/// Plays the out-of-dots sound. The counter is checked before the increment, so at most two
	/// instances overlap, each holding its place for 2 game seconds; a third tap in that time is
	/// silent.
	/// </summary>
	public virtual IEnumerator  No_Coin_Dots_SFX (){
		if (m_no_dots_sfx_count > 1) yield break;
		m_no_dots_sfx_count++;
		
		sound_script.play_menu_sfx("max_coins_placed");
		
		yield return new WaitForSeconds(2);
		
		m_no_dots_sfx_count--;
	}
	
	/// <summary>
	/// Each cycle fades the label's alpha from 0 up in 0.1 steps with 0.01-second waits, holds it
	/// 0.5 s, hides it, then waits 0.5 s. The flag is checked only at the top of a cycle. A call
	/// with false sets it and exits at once, so a running loop stops after finishing its current
	/// cycle.
	/// </summary>
	public virtual IEnumerator  Tap_Here_Flashing (bool on_off){
		m_tap_here_flashing_allowed = on_off;
		
		while (true) {
			if (m_tap_here_flashing_allowed) {
				OBJ_T_TAP_HERE.active = true;
				float alpha = 0;
				var color = OBJ_T_TAP_HERE.renderer.material.color;
				color.a = alpha;
				OBJ_T_TAP_HERE.renderer.material.color = color;
								
				// Steps run only while the label is active, so hiding it mid-fade skips the
				// remaining waits.
				for (float i = 0; i <= 1.0f; i += 0.1f) {
					if (OBJ_T_TAP_HERE.active) {
						alpha = i;
						var color2 = OBJ_T_TAP_HERE.renderer.material.color;
						color2.a = alpha;
						OBJ_T_TAP_HERE.renderer.material.color = color2;
						yield return new WaitForSeconds(0.01f);
					}
				}
			} else {
				yield break;
			}
			
			yield return new WaitForSeconds(0.5f);
			OBJ_T_TAP_HERE.active = false;
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Scheduled only from the first tap. It waits 10 × unpaused_game_speed scaled seconds, which
	/// at speed 0.9 is 9 game seconds or 10 real seconds, and restarts the hint if fewer than 3
	/// taps have been made.
	/// </summary>
	public virtual IEnumerator Flashing_Tap_Here_Again() {
		yield return new WaitForSeconds(10*unpaused_game_speed);
		
		if (m_total_taps < 3)
			StartCoroutine_Auto(Tap_Here_Flashing(true));
	}	
	
	/// <summary>
	/// Stops the tap hint, then takes one of three paths. With no coins it flashes the arrows and
	/// plays a side-drop sound. If the oldest ring slot is still inside the window, all dots are
	/// used and it plays the no-dots sound. Otherwise it spawns a coin at the hit point and charges
	/// one coin.
	/// </summary>
	public virtual void  Drop_Coin (GameObject touched_object, Vector3 hit_position){
		StartCoroutine_Auto(Tap_Here_Flashing(false));
		
		m_total_taps++;
		if (m_total_taps < 2)
			StartCoroutine_Auto(Flashing_Tap_Here_Again());
		
		if (player_coins < 1) {
			StartCoroutine_Auto(Flash_No_Coins_Arrows());
			sound_script.play_collision_sfx("coin_side_drop");
		} else if (!(((Time.time - a_coin_dropped_times[m_droped_time_index]) >= COIN_LIMIT_DURATION))) {
			StartCoroutine_Auto(No_Coin_Dots_SFX());
		} else {
			Transform hit_parent = touched_object.transform;
			
			// This early return happens before a ring slot is written, so a refused position uses
			// up no dot.
			if (!(hit_position.z >= MINIMUM_SPAWN_POSITION_Z)
			   && ((touched_object != OBJ_FLOOR_BUTTON) && (touched_object != OBJ_PLOW)))
				return;
			
			a_coin_dropped_times[m_droped_time_index] = Time.time;
			
			// Advances to the next-oldest slot; with four slots, index 3 wraps to (3 + 1) % 4 = 0.
			m_droped_time_index = (m_droped_time_index + 1) % a_coin_dropped_times.Length;
			
			GameObject coin_prefab = null;
			
			var has_prize_box = false;
			
			if (m_dropping_all_giant_coins) coin_prefab = spawner_script.SPECIAL_COIN_PREFABS[spawner_script.COIN_PREFAB_INDEX_GIANT];
			else {

				has_prize_box = false;
				
				var random_num = UnityEngine.Random.Range(0,100);
				
				var coins_count = spawner_script.Get_Total_Coins();
				
				// Base prize-box chance is 10 percent, raised to 60, 80 or 100 when the spawner
				// holds at least 50, 55 or 60 coins. It then gains 14 per generation that
				// device_generation is below sTools.Get_Num_Generations(). For example, 52 coins
				// with a difference of 1 gives 74, and Random.Range(0,100) below 74 spawns a boxed
				// coin; totals of 100 or more always do.
				var chance_point = 10;

			    if (coins_count >= 60)
					chance_point = 100;
				else if (coins_count >= 55 && coins_count < 60)
					chance_point = 80;
				else if (coins_count >= 50 && coins_count < 55)
					chance_point = 60;
				
				chance_point += 14 * (sTools.Get_Num_Generations() - device_generation);
				
				if (random_num < chance_point) {
					coin_prefab = PREFAB_GOLD_COIN_W_BOX;
					has_prize_box = true;
				} else
					coin_prefab = PREFAB_GOLD_COIN;
			}
			
			// Created at the hit point turned 90 degrees about x, then spun by a random angle
			// about its local z and lifted 0.5 on y.
			GameObject the_coin = (GameObject) UnityEngine.Object.Instantiate(coin_prefab, hit_position, Quaternion.Euler(90,0,0));
			
			// Older generations get larger coins: a prefab scale of 1 becomes (1 + 0.25) × 0.97 =
			// 1.2125 on each axis.
			if ((device_generation == 1) || (device_generation == 2))
				the_coin.transform.localScale = (coin_prefab.transform.localScale + new Vector3(0.25f,0.25f,0.25f)) * 0.97f;
			
			if (m_dropping_all_giant_coins) {
				spawner_script.Add_New_Special_Coin(the_coin);
				spawner_script.Save_Special_Coins_In_Game();
			} else
				spawner_script.Add_New_Gold_Coin(the_coin, has_prize_box);
			
			the_coin.transform.Rotate(new Vector3(0,0,UnityEngine.Random.Range(0,360)));
			
			var vector = the_coin.transform.position;
			vector.y = the_coin.transform.position.y + 0.5f;
			the_coin.transform.position = vector;
			
			// Passes -1, the same call Regenerate_Coins makes with 1 to add a coin.
			pan_player_script.StartCoroutine_Auto(pan_player_script.Add_Coin_To_Player(-1, false));
		}
	}
	
	/// <summary>
	/// Called every frame. It starts from 4 and subtracts one for each ring slot whose drop is
	/// still inside COIN_LIMIT_DURATION, then enables that many dot renderers from index 0. For
	/// example, two drops 1 second ago leave 2, so dots 0 and 1 show and the rest are hidden.
	/// </summary>
	public virtual void  Coins_Dropped_Limiting (){
		m_dropped_coins_count = MAX_COINS_DROPPED;
		
		for (int i = 0; i < a_coin_dropped_times.Length; i++) {
			if (!(((Time.time - a_coin_dropped_times[i]) >= COIN_LIMIT_DURATION)))
				m_dropped_coins_count--;
		}
		
		for (int i = 0; i < A_COIN_DOT_RENDERERS.Length; i++) {
			if (i >= m_dropped_coins_count) {
				A_COIN_DOT_RENDERERS[i].enabled = false;
			} else {
				A_COIN_DOT_RENDERERS[i].enabled = true;
			}
		}
	}
	
	public virtual IEnumerator  Manage_Dot_Arrows_Count (){
		m_dot_arrow_count++;
		yield return new WaitForSeconds(0.5f);
		m_dot_arrow_count--;
	}
	
	/// <summary>
	/// Bumps the shared counter first, then exits if another flasher already runs, so repeated taps
	/// only extend the flashing. The running one toggles the arrows every 0.25 s until every
	/// 0.5-second counter instance has ended, then leaves them hidden.
	/// </summary>
	public virtual IEnumerator  Flash_No_Coins_Arrows (){
		StartCoroutine_Auto(Manage_No_Coins_Arrows_Count());
		
		if (m_no_coins_arrow_count > 1) yield break;
		
		while (m_no_coins_arrow_count > 0) {

			OBJ_NO_COINS_ARROWS_PARENT.SetActiveRecursively(!OBJ_NO_COINS_ARROWS_PARENT.active);


			yield return new WaitForSeconds(0.25f);
		}
		OBJ_NO_COINS_ARROWS_PARENT.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Keeps the counter above zero for half a second per call, which is what keeps
	/// Flash_No_Coins_Arrows looping.
	/// </summary>
	public virtual IEnumerator  Manage_No_Coins_Arrows_Count (){
		m_no_coins_arrow_count++;
		yield return new WaitForSeconds(0.5f);
		m_no_coins_arrow_count--;
	}
	
	/// <summary>
	/// Delays the regen sound by 0.65 game seconds after Regenerate_Coins triggers it, 2 seconds
	/// before the coin arrives.
	/// </summary>
	public virtual IEnumerator  Play_Coin_Regen_Sound (){
		yield return new WaitForSeconds(0.65f);	

		sound_script.play_character_sfx("coin_regenerating");
	}
	
	/// <summary>
	/// Cycles on whole seconds of unscaled real time since app start, so pausing or timeScale does
	/// not stretch it. It shows the countdown to the next coin, plays a sound 2 seconds early and
	/// on each multiple of the rate adds a coin if the player is below the regen cap.
	/// </summary>
	public virtual void  Regenerate_Coins (){
		var time_in_seconds = (int) Time.realtimeSinceStartup;

		var time_limit = bonus_online_seconds_per_coin[coin_regen_bonus_index];
		
		// The remainder counts up, so the display counts down. At 30 s per coin, second 95 leaves
		// 95 % 30 = 5 and shows 25; an exact multiple shows the full 30, not 0.
		var seconds_display = time_limit - (time_in_seconds % time_limit);
		// Values 0 to 9 get a leading zero, so 5 shows as ":05".
		var seconds_prefix = !(seconds_display < 10 && seconds_display >= 0) ? ":" : ":0";
		
		TEXT_REGEN_TIMER.text = seconds_prefix + seconds_display.ToString();
		
		// play sound 2 seconds before the coin gets added
		if (((time_in_seconds + 2) % time_limit) == 0) {
			// With a 30-second rate, second 88 passes the sound check since (88 + 2) % 30 == 0,
			// and second 90 grants the coin. m_last_update_time stops each from repeating across
			// frames within the same second.
			if (time_in_seconds != m_last_update_time) {
				m_last_update_time = time_in_seconds;
				StartCoroutine_Auto(Play_Coin_Regen_Sound());
			}
		}
		
		if ((time_in_seconds % time_limit) == 0) {
			if (time_in_seconds != m_last_update_time) {
				m_last_update_time = time_in_seconds;
				
				// The cap is checked before the add, so a player already at or above it gets
				// nothing, but the logoff time is still saved every cycle.
				if (player_coins < Get_Coin_Regen_Limit())
					pan_player_script.StartCoroutine_Auto(pan_player_script.Add_Coin_To_Player(1, true));
				
				time_script.Set_Logoff_Date_And_Time();
			}
		}
	}
	
	/// <summary>
	/// On Android, Escape takes the camera to the options menu. A second Escape while there, more
	/// than 0.3 s after the press that opened it, resets the selection to "GameSelection" and loads
	/// the "Loading" scene. GetKey is true while the key is held, which is why the delay is needed.
	/// Every frame it then runs regeneration, barriers, dot counting and coin friction.
	/// </summary>
	public virtual void  Update (){
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey(KeyCode.Escape)) {
				// A camera x of exactly 10 marks the options menu position.
				if (ingameui_script.TRANS_CAMERA.position.x == 10) {// is at options menu
					if (!((Time.time - hit_back_button) <= 0.3f)) {
						persistentGameSelected.game_selected = "GameSelection";
						Application.LoadLevel("Loading");
					}
				} else {
					ingameui_script.Set_Position_To_Options_Menu();
					hit_back_button = Time.time;
				}
			}
			
			if (Input.GetKey(KeyCode.Menu))
				ingameui_script.Set_Position_To_Options_Menu();
		}
		
		Regenerate_Coins();
		Hole_Filling();
		Coins_Dropped_Limiting();
		
		if (spawner_script)
			spawner_script.Setup_Gold_Coin_Friction();
		else
			Debug.LogError("Spawner script is not assigned to the spawner script variable for some reason.");
	}
	
	/// <summary>
	/// Acts only when exactly one touch is present and it has just ended, then passes the raycast's
	/// hit object to Button_Down.
	/// </summary>
	public virtual void  Game_Script_Tapping (){
		if (InputTools.Get_Touch_Count() == 1) {
			Touch touch = new Touch();
			
			if (!testing_in_editor)
				touch = Input.GetTouch(0);
			
			if (InputTools.Phase_is_Ended(touch)) {
				if (InputTools.Raycast_Hit_Something(touch))
					Button_Down(InputTools.hit_object);
			}
		}
	}
	
	/// <summary>
	/// Clears the raycast flag at the end of each frame, so a hit counts only in the frame it was
	/// made.
	/// </summary>
	public virtual void  LateUpdate (){
		InputTools.raycast_hit_something = false;
	}
	
	/// <summary>
	/// For a tap on any coin drop location while unpaused, it moves the hit 0.3 forward in z and
	/// clamps z to [0.7, 1.3] and x to [-0.55, 0.55]. It then drops a coin there and lets the
	/// tutorial check. For example, a hit at x 0.8, z 0.2 becomes x 0.55, z 0.7.
	/// </summary>
	public virtual void  Button_Down (GameObject touched_object){
		foreach (GameObject obj in COIN_DROP_LOCATION_OBJECTS) {
			if (touched_object == obj) {
				if (!paused) {
					InputTools.hit.point = new Vector3(
		                   InputTools.hit.point.x,
		                   InputTools.hit.point.y,
		                   InputTools.hit.point.z + 0.3f);
					
					float hit_point_z = Mathf.Clamp(InputTools.hit.point.z, 0.7f, 1.3f);
					
					InputTools.hit.point = new Vector3(InputTools.hit.point.x,InputTools.hit.point.y, hit_point_z);
					
					float hit_point_x = Mathf.Clamp(InputTools.hit.point.x, -MINIMUM_SPAWN_POSITION_X, MINIMUM_SPAWN_POSITION_X);
					
					InputTools.hit.point = new Vector3(hit_point_x, InputTools.hit.point.y, InputTools.hit.point.z);
					
					Drop_Coin(touched_object, InputTools.hit.point);
					
					// Passes the dot count computed in the last Update, before this drop takes a
					// slot.
					S_TUTORIAL_POPUP.Check_Tutorial(-1, m_dropped_coins_count);
				}
			}
		}
	}
	
	/// <summary>
	/// Both rates index the seven-entry tables, so a stored index above 6 is out of range.
	/// </summary>
	public static  int Get_Offline_Regen_Rate (){
		return bonus_offline_minutes_per_coin[coin_regen_bonus_index];
	}
	
	public static  int Get_Online_Regen_Rate (){
		return bonus_online_seconds_per_coin[coin_regen_bonus_index];
	}
	
	/// <summary>
	/// At index 0 with no extra from Progression, the cap is 40.
	/// </summary>
	public static  int Get_Coin_Regen_Limit (){
		return bonus_coin_regen_limit[regen_limit_bonus_index] + Progression.extra_limit_increase;
	}
	
	/// <summary>
	/// Each setter below reads its theme's pref key with a default of 0. A game_type matching none
	/// of the three themes leaves the static value unchanged.
	/// </summary>
	public static  void  Set_Coin_Regeneration_Index (){
		if (game_type == "Christmas") coin_regen_bonus_index = sTools.Get_Pref("figs_cbonus", 0);
		else if (game_type == "Valentines") coin_regen_bonus_index = sTools.Get_Pref("flowers_cbonus", 0);
		else if (game_type == "Easter") coin_regen_bonus_index = sTools.Get_Pref("eggsone_cbonus", 0);
	}
	
	public static  void  Set_Current_Barrier_Duration_Index (){
		if (game_type == "Christmas") coin_walls_bonus_index = sTools.Get_Pref("bells_cbonus", 0);
		else if (game_type == "Valentines") coin_walls_bonus_index = sTools.Get_Pref("bears_cbonus", 0);
		else if (game_type == "Easter") coin_walls_bonus_index = sTools.Get_Pref("chocobunny_cbonus", 0);
	}
	
	public static  void  Set_Current_Special_Coin_Value_Index (){
		if (game_type == "Christmas") special_coin_value_bonus_index = sTools.Get_Pref("suit_cbonus", 0);
		else if (game_type == "Valentines") special_coin_value_bonus_index = sTools.Get_Pref("bracelets_cbonus", 0);
		else if (game_type == "Easter") special_coin_value_bonus_index = sTools.Get_Pref("tulips_cbonus", 0);
	}
	
	public static  void  Set_Current_Drop_Frequency_Index (){
		if (game_type == "Christmas") drop_frequency_bonus_index = sTools.Get_Pref("trees_cbonus", 0);
		else if (game_type == "Valentines") drop_frequency_bonus_index = sTools.Get_Pref("hearts_cbonus", 0);
		else if (game_type == "Easter") drop_frequency_bonus_index = sTools.Get_Pref("basket_cbonus", 0);
	}
	
	public static  void  Set_Current_Chance_To_Save_Index (){
		if (game_type == "Christmas") save_from_sides_bonus_index = sTools.Get_Pref("wreaths_cbonus", 0);
		else if (game_type == "Valentines") save_from_sides_bonus_index = sTools.Get_Pref("roses_cbonus", 0);
		else if (game_type == "Easter") save_from_sides_bonus_index = sTools.Get_Pref("easterbunny_cbonus", 0);
	}
	
	public static  void  Set_Current_Coin_Regeneration_Index (){
		if (game_type == "Christmas") regen_limit_bonus_index = sTools.Get_Pref("stars_cbonus", 0);
		else if (game_type == "Valentines") regen_limit_bonus_index = sTools.Get_Pref("chocolates_cbonus", 0);
		else if (game_type == "Easter") regen_limit_bonus_index = sTools.Get_Pref("eggstwo_cbonus", 0);
	}
	
	public static  void  Set_Current_Coin_Shower_Index (){
		if (game_type == "Christmas") coin_shower_bonus_index = sTools.Get_Pref("presents_cbonus", 0);
		else if (game_type == "Valentines") coin_shower_bonus_index = sTools.Get_Pref("rings_cbonus", 0);
		else if (game_type == "Easter") coin_shower_bonus_index = sTools.Get_Pref("chocobell_cbonus", 0);
	}
	
	public static  void  Set_Current_XP_Bonus_Value (){
		if (game_type == "Christmas") bonus_xp_for_prizes_and_special_coins = sTools.Get_Pref("orns_cbonus", 0);
		else if (game_type == "Valentines") bonus_xp_for_prizes_and_special_coins = sTools.Get_Pref("candies_cbonus", 0);
		else if (game_type == "Easter") bonus_xp_for_prizes_and_special_coins = sTools.Get_Pref("easterhat_cbonus", 0);
	}
	
	/// <summary>
	/// Valentines has no pref for this bonus and always gets 0.
	/// </summary>
	public static  void  Set_Giant_Coin_Prize_Bonus_Value (){
		if (game_type == "Christmas") giant_coin_prize_bonus_index = sTools.Get_Pref("sugck_cbonus", 0);
		else if (game_type == "Easter") giant_coin_prize_bonus_index = sTools.Get_Pref("chicks_cbonus", 0);
		else if (game_type == "Valentines") giant_coin_prize_bonus_index = 0;
	}
	
	/// <summary>
	/// Reloads all nine bonus values for the current theme, then counts how many are above zero.
	/// For example, with only the barrier and shower bonuses stored at level 2,
	/// initial_bonuses_unlocked is 2.
	/// </summary>
	public static  void  Set_All_Bonus_Indexes (){
		Set_Coin_Regeneration_Index();
		Set_Current_Barrier_Duration_Index();
		Set_Current_Special_Coin_Value_Index();
		Set_Current_Drop_Frequency_Index();
		Set_Current_Chance_To_Save_Index();
		Set_Current_Coin_Regeneration_Index();
		Set_Current_Coin_Shower_Index();
		Set_Current_XP_Bonus_Value();
		Set_Giant_Coin_Prize_Bonus_Value();
		
		initial_bonuses_unlocked = 0;
		
		if (coin_regen_bonus_index > 0) initial_bonuses_unlocked++;
		if (coin_walls_bonus_index > 0) initial_bonuses_unlocked++;
		if (special_coin_value_bonus_index > 0) initial_bonuses_unlocked++;
		if (drop_frequency_bonus_index > 0) initial_bonuses_unlocked++;
		if (save_from_sides_bonus_index > 0) initial_bonuses_unlocked++;
		if (regen_limit_bonus_index > 0) initial_bonuses_unlocked++;
		if (coin_shower_bonus_index > 0) initial_bonuses_unlocked++;
		if (bonus_xp_for_prizes_and_special_coins > 0) initial_bonuses_unlocked++;
		if (giant_coin_prize_bonus_index > 0) initial_bonuses_unlocked++;
	}
	
	public static  void  Reset_Static_Vars (){
	}
	
	/// <summary>
	/// Returns how many coins time away earned, without going over the regen cap. It uses the coin
	/// total saved in prefs, not player_coins, and the offline minutes-per-coin at the current
	/// index, with the division truncated.
	/// </summary>
	public static  int CalculateCoinsGainedFromRegenRate (){
		var minsPassed = time_script.Get_Minutes_Passed();

		var num_coins_to_gain_max = Get_Coin_Regen_Limit();
		var num_coins_to_gain = (int) (minsPassed / bonus_offline_minutes_per_coin[coin_regen_bonus_index]);
		// Example: 20 minutes at 9 per coin gives 2. With 39 saved and a cap of 40, 39 + 2 = 41
		// exceeds the cap, so the result is 40 - 39 = 1.
		var num_coins_we_have = sTools.Get_Pref(game_type + "_total_coins", Get_Coin_Regen_Limit());
		
		// Negative elapsed time, such as a clock set back, counts as no gain.
		if (num_coins_to_gain < 0)
			num_coins_to_gain = 0;

		// Returns 0 when nothing was earned or the saved total is already at or above the cap;
		// otherwise the full gain if it fits, else the gap to the cap.
		return ((num_coins_to_gain > 0) && (num_coins_we_have < num_coins_to_gain_max))
			? (((num_coins_we_have + num_coins_to_gain) <= num_coins_to_gain_max)
			   ? num_coins_to_gain
			   : (num_coins_to_gain_max - num_coins_we_have))
			: 0;
	}
}
