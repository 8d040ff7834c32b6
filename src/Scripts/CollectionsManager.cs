/*
 * Runs the prize trinket collections for the coin game and the scrolling menu that shows them.
 * Spawned trinkets are tracked in two parallel arrays, one of GameObjects and one of (set, member)
 * pairs. A received trinket adds to a per-member PlayerPrefs count, and the trinkets still in play
 * are saved and restored under keys prefixed with GameState.game_type. Update turns touch or mouse
 * input into drag scrolling and short-tap raycasts that Button_Up handles. Scrolling applies
 * release momentum and eases the menu back inside its bounds. Awake must run before anything that
 * goes through GameState.collections_manager_script, and Load_Trinkets_In_Game must run before
 * Save_Trinkets_In_Game will write.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CollectionsManager : MonoBehaviour
{
	/// <summary>
	/// One Collection per set, indexed by the set value stored with each trinket and used in every
	/// "_collectable" pref key.
	/// </summary>
	public Collection[] COLLECTIONS_ARRAY;

	public Renderer RENDERER_COLLECTIONS_TOP;

	public Renderer RENDERER_COLLECTIONS_TOP_BACK;

	public Transform TRANS_SELECTION_BOX;

	public Transform TRANS_SELECTED_LOCK_BOX;

	public Texture[] TEXTURE_LOCK_AND_TIERS;

	public GameObject PREFAB_FX_NEW_TRINKET_SPARKLE;

	public ParticleEmitter EMITTER_SPARKLE;

	public GameObject OBJ_T_SELLING_WILL_LOCK;

	public GameObject OBJ_SELECTED_BACKGROUND;

	public GameObject OBJ_B_SELL;

	public Transform TRANS_SELECTED_SPAWN_POINT;

	public GameObject OBJ_LINE_1_COLLECTION_BONUS;

	public TextMesh TEXT_LINE_2_BONUS_MESSAGE;

	public TextMesh TEXT_LINE_3_TRADE_MESSAGE;

	public ParticleEmitter EMITTER_PRIZES_FX;

	public GameObject OBJ_REWARD_UNLOCKED;

	public TextMesh TEXT_UNLOCKED;

	public GameObject OBJ_UNLOCKED_TEXT_BACKGROUND;

	/// <summary>
	/// Runs parallel to a_indices_trinkets_in_play_area: entry i is the live trinket whose (set,
	/// member) pair is entry i there. Every Push and RemoveAt in this class changes both arrays
	/// together.
	/// </summary>
	public UnityScript.Lang.Array a_obj_trinkets_in_play_area;

	public Transform TRANS_TRINKET_SPAWN;

	private Transform TRANS_COLLECTIONS_MENU;

	/// <summary>
	/// Vertical scroll velocity in menu units per second. It is set when a fast drag is released
	/// and decayed each frame by Scrolling.
	/// </summary>
	private float m_scrolling_momentum;

	/// <summary>
	/// Members per collection. Spawns pick members in [0, 4), and the count loops split a flat
	/// index i into set i/4 and member i%4.
	/// </summary>
	private int COLLECTION_SIZE;

	/// <summary>
	/// Local Y range the menu rests within. Outside it, drags move at 35% speed and Scrolling pulls
	/// the menu back.
	/// </summary>
	public float COLLECTION_SCROLL_BOUNDRY_MIN_Y;

	public float COLLECTION_SCROLL_BOUNDRY_MAX_Y;

	/// <summary>
	/// Speed in menu units per second at which Scrolling returns an overscrolled menu to the
	/// nearest boundary.
	/// </summary>
	private float RETURN_SPEED;

	/// <summary>
	/// Number of Trinket_Recieved coroutines still inside their 2-second window. The prize emitter
	/// stops only when this falls to zero.
	/// </summary>
	private int m_prizes_recieved_queue;

	/// <summary>
	/// Copy of the clicked collectable shown in the selected area; Clicked_On_Trinket owns it and
	/// destroys it on the next selection.
	/// </summary>
	private GameObject m_object_being_displayed;

	private Collection m_collection_script_of_object_being_displayed;

	/// <summary>
	/// The last three touch positions. Update measures its delta over two frames, from this one to
	/// the current position.
	/// </summary>
	private Vector2 position_frame_before_last;

	private Vector2 position_last_frame;

	private Vector2 position_this_frame;

	/// <summary>
	/// While true, Update returns at once, so touches neither scroll nor click during the unlock
	/// animation.
	/// </summary>
	private bool m_unlocking_display;

	private int m_index_getting_unlocked;

	/// <summary>
	/// Holds a Vector2(set, member) for each trinket in play, in the same order as
	/// a_obj_trinkets_in_play_area.
	/// </summary>
	public UnityScript.Lang.Array a_indices_trinkets_in_play_area;

	/// <summary>
	/// Axis-aligned box for restored trinkets; Destroy_If_Out_Of_Bounds removes any loaded trinket
	/// outside it.
	/// </summary>
	private float LOAD_MIN_X;

	private float LOAD_MAX_X;

	private float LOAD_MIN_Y;

	private float LOAD_MAX_Y;

	private float LOAD_MIN_Z;

	private float LOAD_MAX_Z;

	/// <summary>
	/// Y positions for the selected-item background. Move_Sell_Area_Up uses index 0 when ads are
	/// shown and index 1 otherwise.
	/// </summary>
	public float[] ADS_SELECTED_BACKGROUND_POS_Y_EASTER;

	public float[] ADS_SELECTED_BACKGROUND_POS_Y_VALENTINE;

	public float[] ADS_SELECTED_BACKGROUND_POS_Y_CHRISTMAS;

	/// <summary>
	/// Sum of |delta y| over the frames of the current touch. A release counts as a tap only if
	/// this stays at or below 11.
	/// </summary>
	private float m_delta_y_position_total_this_touch;

	private float m_max_delta_y_for_button_press;

	/// <summary>
	/// Once set, the drag branch keeps moving the menu even when a frame's delta is below the tap
	/// threshold, until the touch ends.
	/// </summary>
	private bool m_scrolling;

	/// <summary>
	/// Collection indices that Clicked_On_Trinket uses for per-item display tweaks. Values repeat
	/// across holidays (6 is wreath, rings and chocolate bell), and the game_type check decides
	/// which one applies.
	/// </summary>
	private int SUGAR_COOKIES_INDEX;

	private int FIGURINES_INDEX;

	private int SANTA_SUIT_INDEX;

	private int TREES_INDEX;

	private int WREATH_INDEX;

	private int STARS_INDEX;

	private int PRESENTS_INDEX;

	private int RINGS_INDEX;

	private int CHOCO_BUNNY_INDEX;

	private int TULIPS_INDEX;

	private int EASTER_BASKET_INDEX;

	private int EASTER_BUNNY_INDEX;

	private int CHOCO_BELL_INDEX;

	/// <summary>
	/// Save_Trinkets_In_Game returns early until this is set, so the stored trinket list is not
	/// overwritten before it has been restored.
	/// </summary>
	private bool m_loaded_saved_trinkets;

	/// <summary>
	/// These are field defaults; Unity serializes the public fields, so values set in the inspector
	/// can replace them.
	/// </summary>
	public CollectionsManager()
	{
		a_obj_trinkets_in_play_area = new UnityScript.Lang.Array();
		COLLECTION_SIZE = 4;
		COLLECTION_SCROLL_BOUNDRY_MIN_Y = 0.76f;
		COLLECTION_SCROLL_BOUNDRY_MAX_Y = 3.6f;
		RETURN_SPEED = 2.5f;
		position_frame_before_last = new Vector2(0f, 0f);
		position_last_frame = new Vector2(0f, 0f);
		position_this_frame = new Vector2(0f, 0f);
		a_indices_trinkets_in_play_area = new UnityScript.Lang.Array();
		LOAD_MIN_X = -1.1f;
		LOAD_MAX_X = 1.1f;
		LOAD_MIN_Y = -0.5f;
		LOAD_MAX_Y = 1.5f;
		LOAD_MIN_Z = -2.4f;
		LOAD_MAX_Z = 1.6f;
		ADS_SELECTED_BACKGROUND_POS_Y_EASTER = new float[2]
		{
			-0.01f,
			-0.12661216f
		};
		ADS_SELECTED_BACKGROUND_POS_Y_VALENTINE = new float[2]
		{
			0f,
			-0.12661216f
		};
		ADS_SELECTED_BACKGROUND_POS_Y_CHRISTMAS = new float[2]
		{
			-0.075f,
			-0.13f
		};
		m_max_delta_y_for_button_press = 11f;
		SUGAR_COOKIES_INDEX = 8;
		FIGURINES_INDEX = 3;
		SANTA_SUIT_INDEX = 5;
		TREES_INDEX = 1;
		WREATH_INDEX = 6;
		PRESENTS_INDEX = 4;
		RINGS_INDEX = 6;
		CHOCO_BUNNY_INDEX = 1;
		TULIPS_INDEX = 2;
		EASTER_BASKET_INDEX = 3;
		EASTER_BUNNY_INDEX = 4;
		CHOCO_BELL_INDEX = 6;
	}

	/// <summary>
	/// Instantiates a random member of a random collection at the spawn point. For a giant coin
	/// bonus it is shifted back and up, for example by 0.5 units when the multiplier is 5. It falls
	/// slowly for one second with low mass and high drag, then gets its normal physics and is
	/// saved.
	/// </summary>
	public virtual IEnumerator Spawn_Random_Trinket(bool giant_coin_bonus)
	{
		float spawn_offset = 0f;
		int set_index = UnityEngine.Random.Range(0, COLLECTIONS_ARRAY.Length);
		if (giant_coin_bonus)
		{
			spawn_offset = GameState.giant_coin_prize_spawn_distance_multiplier[GameState.giant_coin_prize_bonus_index] * 0.1f;
		}
		// A first pick of the wreath set is rerolled one time in three. The reroll may land on the
		// wreath again, so this lowers its chance without excluding it.
		if (set_index == WREATH_INDEX && UnityEngine.Random.Range(0, 3) == 0)
		{
			set_index = UnityEngine.Random.Range(0, COLLECTIONS_ARRAY.Length);
		}
		int member_index = UnityEngine.Random.Range(0, COLLECTION_SIZE);
		GameObject prefab = COLLECTIONS_ARRAY[set_index].A_TRINKET_PREFABS[member_index];
		GameObject trinket = (GameObject)UnityEngine.Object.Instantiate(prefab, TRANS_TRINKET_SPAWN.position, TRANS_TRINKET_SPAWN.rotation);
		Rigidbody trinket_rigidbody = trinket.rigidbody;
		// The original mass and drag are kept so they can be restored after the slow entry.
		float original_mass = trinket_rigidbody.mass;
		float original_drag = trinket_rigidbody.drag;
		trinket_rigidbody.mass = 0.05f;
		trinket_rigidbody.drag = 3f;
		Transform trinket_transform = trinket.transform;
		Vector3 position = trinket_transform.position;
		position.z = trinket_transform.position.z - spawn_offset;
		trinket_transform.position = position;
		Vector3 position2 = trinket_transform.position;
		position2.y = trinket_transform.position.y + spawn_offset;
		trinket_transform.position = position2;
		Vector3 position3 = trinket_transform.position;
		// X is set to an absolute value in [-0.3, 0.3], not offset from the spawn point, so the
		// trinket lands somewhere across the middle of the area.
		position3.x = UnityEngine.Random.Range(-0.3f, 0.3f);
		trinket_transform.position = position3;
		trinket_transform.eulerAngles = new Vector3(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));
		a_obj_trinkets_in_play_area.Push(trinket);
		// Pushed right after the object so both arrays keep the same index for this trinket.
		a_indices_trinkets_in_play_area.Push(new Vector2(set_index, member_index));
		GameState.sound_script.play_character_sfx("new_prize_appears");
		GameObject sparkle = (GameObject)UnityEngine.Object.Instantiate(PREFAB_FX_NEW_TRINKET_SPARKLE, trinket_transform.position, trinket_transform.rotation);
		sparkle.transform.parent = trinket_transform;
		GameState.pan_player_script.Spawned_First_Prize();
		// The wait is multiplied by unpaused_game_speed.
		yield return new WaitForSeconds(1f * GameState.unpaused_game_speed);
		// A destroyed Unity object tests false, so the restore is skipped if the trinket was
		// collected or removed during the wait.
		if ((bool)trinket)
		{
			// With initial_bonuses_unlocked = 2, mass becomes the original plus 0.2 and drag the
			// original plus 1.0.
			trinket_rigidbody.mass = original_mass + (float)GameState.initial_bonuses_unlocked * 0.1f;
			trinket_rigidbody.drag = original_drag + (float)GameState.initial_bonuses_unlocked * 0.5f;
			sparkle.particleEmitter.emit = false;
		}
		GameState.collections_manager_script.Save_Trinkets_In_Game();
	}

	/// <summary>
	/// Coroutine for a tier unlock. It refreshes the counts, jumps the menu to the collection's
	/// best-visibility Y and shows the collections UI. It then fades in the tier banner, swaps the
	/// tier icon with a sparkle burst at the lock, and fades the banner out. Setting base.enabled
	/// lets Update run, but m_unlocking_display makes it return at once until the fade-out ends.
	/// </summary>
	public virtual IEnumerator Unlocking_Display(int collection_index, int tier)
	{
		yield return new WaitForSeconds(0.45f);
		m_index_getting_unlocked = collection_index;
		Collection collection_script = COLLECTIONS_ARRAY[collection_index];
		Set_Collectable_Counts_Display();
		GameState.ingameui_script.Set_Position_To_Collections_Active();
		Vector3 menu_position = TRANS_COLLECTIONS_MENU.localPosition;
		menu_position.y = collection_script.BEST_VISIBILITY_POS_Y;
		TRANS_COLLECTIONS_MENU.localPosition = menu_position;
		m_unlocking_display = true;
		// Start_CM disables this component, and this line turns it back on.
		base.enabled = true;
		yield return new WaitForSeconds(0.35f);
		OBJ_REWARD_UNLOCKED.SetActiveRecursively(true);
		// For tier 3 this reads "Tier 3 of 6 unlocked!".
		TEXT_UNLOCKED.text = "Tier " + tier + " of 6 unlocked!";
		Color reward_color = OBJ_REWARD_UNLOCKED.renderer.material.color;
		reward_color.a = 1f;
		OBJ_REWARD_UNLOCKED.renderer.material.color = reward_color;
		float alpha = 0f;
		// Fade-in raises alpha by 0.1 every 0.01 s.
		while (alpha <= 1f)
		{
			Color fade_in_color = OBJ_REWARD_UNLOCKED.renderer.material.color;
			fade_in_color.a = alpha;
			OBJ_REWARD_UNLOCKED.renderer.material.color = fade_in_color;
			yield return new WaitForSeconds(0.01f);
			alpha += 0.1f;
		}
		yield return new WaitForSeconds(0.25f);
		GameState.sound_script.play_menu_sfx("collection_unlocked");
		yield return new WaitForSeconds(0.25f);
		EMITTER_SPARKLE.emit = true;
		collection_script.Switch_Tier_Icon(tier);
		Transform sparkle_transform = EMITTER_SPARKLE.transform;
		// The sparkle starts at the collection's lock icon and is then offset by -0.3 in z, +0.14
		// in y and -0.1 in x.
		sparkle_transform.position = collection_script.OBJ_LOCK.transform.position;
		Vector3 sparkle_position = sparkle_transform.position;
		sparkle_position.z = sparkle_transform.position.z - 0.3f;
		sparkle_transform.position = sparkle_position;
		Vector3 sparkle_position2 = sparkle_transform.position;
		sparkle_position2.y = sparkle_transform.position.y + 0.14f;
		sparkle_transform.position = sparkle_position2;
		Vector3 sparkle_position3 = sparkle_transform.position;
		sparkle_position3.x = sparkle_transform.position.x - 0.1f;
		sparkle_transform.position = sparkle_position3;
		yield return new WaitForSeconds(0.4f);
		alpha = 1f;
		// Fade-out goes at half the fade-in step (0.05), so it takes about twice as many
		// iterations.
		while (alpha >= 0f)
		{
			Color fade_out_color = OBJ_REWARD_UNLOCKED.renderer.material.color;
			fade_out_color.a = alpha;
			OBJ_REWARD_UNLOCKED.renderer.material.color = fade_out_color;
			yield return new WaitForSeconds(0.01f);
			alpha -= 0.05f;
		}
		OBJ_REWARD_UNLOCKED.active = false;
		// Input resumes here, while the sparkle keeps emitting for another 0.15 s.
		m_unlocking_display = false;
		yield return new WaitForSeconds(0.15f);
		EMITTER_SPARKLE.emit = false;
		yield return new WaitForSeconds(1f);
		OBJ_UNLOCKED_TEXT_BACKGROUND.SetActiveRecursively(false);
	}

	/// <summary>
	/// Caches the menu transform that Update and Scrolling move, and registers this instance in
	/// GameState. Spawn_Random_Trinket and Trinket_Recieved save through that reference.
	/// </summary>
	public virtual void Awake()
	{
		TRANS_COLLECTIONS_MENU = base.transform;
		GameState.collections_manager_script = this;
	}

	/// <summary>
	/// Fills the count labels and lock icons, then sets render queues so UI layers draw in order.
	/// Lower queues draw first: lock box 3000, background 5000, text 6000, sell button 7000, top
	/// 8000 and 9000, with displayed items at 10000 drawn last. Ends by disabling the component so
	/// Update does not run.
	/// </summary>
	public virtual void Start_CM()
	{
		Set_Collectable_Counts_Display_Start();
		RENDERER_COLLECTIONS_TOP.material.renderQueue = 8000;
		RENDERER_COLLECTIONS_TOP_BACK.material.renderQueue = 9000;
		OBJ_SELECTED_BACKGROUND.renderer.material.renderQueue = 5000;
		OBJ_LINE_1_COLLECTION_BONUS.renderer.material.renderQueue = 6000;
		TEXT_LINE_2_BONUS_MESSAGE.renderer.material.renderQueue = 6000;
		TEXT_LINE_3_TRADE_MESSAGE.renderer.material.renderQueue = 6000;
		OBJ_B_SELL.renderer.material.renderQueue = 7000;
		OBJ_T_SELLING_WILL_LOCK.renderer.material.renderQueue = 6000;
		TRANS_SELECTED_LOCK_BOX.renderer.material.renderQueue = 3000;
		base.enabled = false;
	}

	/// <summary>
	/// Finds the trinket by reference, credits its (set, member) to the collection and removes it
	/// from both arrays before saving, so the saved list excludes it. If two trinkets arrive 1 s
	/// apart, the queue goes 1, 2, 1, 0, and the emitter keeps running until 2 s after the second.
	/// </summary>
	public virtual IEnumerator Trinket_Recieved(GameObject trinket)
	{
		for (int i = 0; i < a_obj_trinkets_in_play_area.length; i++)
		{
			if (trinket == (GameObject)a_obj_trinkets_in_play_area[i])
			{
				Vector2 trinket_values = (Vector2)a_indices_trinkets_in_play_area[i];
				int set_value = (int)trinket_values.x;
				int member_value = (int)trinket_values.y;
				Add_To_Collection(set_value, member_value);
				a_obj_trinkets_in_play_area.RemoveAt(i);
				a_indices_trinkets_in_play_area.RemoveAt(i);
				UnityEngine.Object.Destroy(trinket);
			}
		}
		// This runs even when the trinket was not found in the play list.
		m_prizes_recieved_queue++;
		EMITTER_PRIZES_FX.emit = true;
		GameState.collections_manager_script.Save_Trinkets_In_Game();
		yield return new WaitForSeconds(2f);
		m_prizes_recieved_queue--;
		if (m_prizes_recieved_queue <= 0)
		{
			EMITTER_PRIZES_FX.emit = false;
		}
	}

	/// <summary>
	/// Removes a trinket from both arrays and destroys it without crediting any collection.
	/// Destroy_If_Out_Of_Bounds uses it for bad loads.
	/// </summary>
	public virtual void Remove_Trinket_From_Play(GameObject trinket)
	{
		for (int i = 0; i < a_obj_trinkets_in_play_area.length; i++)
		{
			if (trinket == (GameObject)a_obj_trinkets_in_play_area[i])
			{
				a_obj_trinkets_in_play_area.RemoveAt(i);
				a_indices_trinkets_in_play_area.RemoveAt(i);
				UnityEngine.Object.Destroy(trinket);
			}
		}
	}

	public virtual void Add_To_Collection(int set_value, int member_value)
	{
		// Key format is game_type + "_collectable" + set + member, with no separator; for example,
		// set 2 member 3 in "Easter" gives "Easter_collectable23".
		string pref_key = GameState.game_type + "_collectable" + set_value.ToString() + member_value.ToString();
		int count = sTools.Get_Pref(pref_key, 0);
		PlayerPrefs.SetInt(pref_key, count + 1);
		Collection collection = COLLECTIONS_ARRAY[set_value];
		// The tier status is recomputed after the count is written, so it sees the new value.
		collection.Update_Tier_Status();
	}

	/// <summary>
	/// Uses the same key as Add_To_Collection. It reads 0 when the key is missing and writes the
	/// count minus one.
	/// </summary>
	public virtual void Remove_From_Collection(int set_value, int member_value)
	{
		string pref_key = GameState.game_type + "_collectable" + set_value.ToString() + member_value.ToString();
		int count = sTools.Get_Pref(pref_key, 0);
		PlayerPrefs.SetInt(pref_key, count - 1);
	}

	/// <summary>
	/// Walks a flat index over every member of every set. For example, i = 9 gives set 2, member 1
	/// and key "..._collectable21". The lock-icon coroutine and m_collection_index setup sit inside
	/// the member loop, so they repeat once per member of each collection.
	/// </summary>
	public virtual void Set_Collectable_Counts_Display_Start()
	{
		int total = COLLECTIONS_ARRAY.Length * COLLECTION_SIZE;
		for (int i = 0; i < total; i++)
		{
			// string.Empty sits between the two numbers, so they are joined as text to match the
			// key Add_To_Collection builds.
			string pref_key = GameState.game_type + "_collectable" + i / COLLECTION_SIZE + string.Empty + i % COLLECTION_SIZE;
			int count = sTools.Get_Pref(pref_key, 0);
			int collection_index = i / COLLECTION_SIZE;
			Collection collection = COLLECTIONS_ARRAY[collection_index];
			collection.StartCoroutine_Auto(collection.Attach_Lock_Icon());
			collection.m_collection_index = collection_index;
			collection.A_COLLECTABLES_TEXT[i % COLLECTION_SIZE].text = "x" + count;
		}
	}

	/// <summary>
	/// Refreshes only the "xN" labels, with the same key scheme as above. Unlocking_Display calls
	/// it before showing the menu.
	/// </summary>
	public virtual void Set_Collectable_Counts_Display()
	{
		int total = COLLECTIONS_ARRAY.Length * COLLECTION_SIZE;
		for (int i = 0; i < total; i++)
		{
			string pref_key = GameState.game_type + "_collectable" + (i / COLLECTION_SIZE) + string.Empty + (i % COLLECTION_SIZE);
			int count = sTools.Get_Pref(pref_key, 0);
			int collection_index = i / COLLECTION_SIZE;
			COLLECTIONS_ARRAY[collection_index].A_COLLECTABLES_TEXT[i % COLLECTION_SIZE].text = "x" + count;
		}
	}

	/// <summary>
	/// Shows a copy of a tapped collectable in the selected area. It replaces and unclicks any
	/// previous copy and asks the parent Collection which object to display. The copy loses its
	/// rigidbody and collider, so it neither falls nor takes raycasts, and it is untagged so it is
	/// not treated as a Trinket. Then per-holiday tweaks adjust its angle, scale and height.
	/// </summary>
	public virtual void Clicked_On_Trinket(GameObject touched_object)
	{
		Move_Sell_Area_Up();
		if ((bool)m_object_being_displayed)
		{
			m_collection_script_of_object_being_displayed.Unclick_Collectable();
			UnityEngine.Object.Destroy(m_object_being_displayed);
		}
		// The Collection component is looked up on the tapped object's parent, so trinket icons
		// must be direct children of their Collection.
		m_collection_script_of_object_being_displayed = (Collection)touched_object.transform.parent.GetComponent(typeof(Collection));
		GameObject gameObject = (GameObject)m_collection_script_of_object_being_displayed.Clicked_Collectable(touched_object);
		GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(gameObject, TRANS_SELECTED_SPAWN_POINT.position, TRANS_SELECTED_SPAWN_POINT.rotation);
		UnityEngine.Object.Destroy(gameObject2.rigidbody);
		UnityEngine.Object.Destroy(gameObject2.collider);
		gameObject2.tag = "Untagged";
		global::UnityEngine.Transform transform = gameObject2.transform;
		int collection_index = m_collection_script_of_object_being_displayed.m_collection_index;
		int member_index = m_collection_script_of_object_being_displayed.m_object_on_display_index;
		if (GameState.game_type == "Christmas")
		{
			if (collection_index == SUGAR_COOKIES_INDEX)
			{
			}
			else if (collection_index == FIGURINES_INDEX)
			{
				transform.eulerAngles = new Vector3(300f, 170f, 8f);
			}
			else if (collection_index == SANTA_SUIT_INDEX)
			{
				if (member_index == 0 || member_index == 1)
				{
					// Only the A child is checked before both renderers get queue 10000.
					UnityEngine.Transform transform2 = transform.Find("SantaSuit_Art_A");
					global::UnityEngine.Transform transform3 = transform.Find("SantaSuit_Art_B");
					if ((bool)transform2)
					{
						transform2.renderer.material.renderQueue = 10000;
						transform3.renderer.material.renderQueue = 10000;
					}
					if (member_index == 0)
					{
						transform.eulerAngles = new Vector3(330f, 0f, 0f);
					}
					else if (member_index == 1)
					{
						transform.eulerAngles = new Vector3(35f, 300f, 320f);
					}
				}
				else if (member_index == 3)
				{
					transform.eulerAngles = new Vector3(10f, 260f, 285f);
				}
			}
			else if (collection_index == TREES_INDEX)
			{
				transform.localScale *= 0.7f;
			}
			else if (collection_index == WREATH_INDEX)
			{
				UnityEngine.Transform transform4 = transform.Find("Wreath_Art");
				transform4.renderer.material.renderQueue = 10000;
				transform.localScale *= 0.9f;
				int num3 = 180;
				global::UnityEngine.Vector3 eulerAngles = transform.eulerAngles;
				eulerAngles.z = num3;
				transform.eulerAngles = eulerAngles;
			}
			else if (collection_index == STARS_INDEX)
			{
				int num4 = -90;
				global::UnityEngine.Vector3 eulerAngles2 = transform.eulerAngles;
				eulerAngles2.x = num4;
				transform.eulerAngles = eulerAngles2;
				UnityEngine.Transform transform5 = transform.Find("Star_Art");
				if ((bool)transform5)
				{
					transform5.renderer.material.renderQueue = 10000;
				}
			}
			else if (collection_index == PRESENTS_INDEX)
			{
				transform.eulerAngles = new Vector3(-50f, 0f, 10f);
			}
		}
		else if (GameState.game_type == "Valentines" && collection_index == RINGS_INDEX)
		{
			transform.eulerAngles = new Vector3(-45f, 0f, 0f);
		}
		else if (GameState.game_type == "Easter")
		{
			if (collection_index == CHOCO_BUNNY_INDEX)
			{
				if (member_index == 0)
				{
					transform.localScale *= 0.9f;
					float num5 = transform.position.y - 0.05f;
					global::UnityEngine.Vector3 position = transform.position;
					position.y = num5;
					transform.position = position;
				}
				else if (member_index == 1)
				{
					transform.eulerAngles = new Vector3(0f, 85f, 45f);
					float num6 = transform.position.y - 0.06f;
					global::UnityEngine.Vector3 position2 = transform.position;
					position2.y = num6;
					transform.position = position2;
				}
				else if (member_index == 2)
				{
					transform.eulerAngles = new Vector3(0f, 85f, 45f);
					float num7 = transform.position.y - 0.04f;
					global::UnityEngine.Vector3 position3 = transform.position;
					position3.y = num7;
					transform.position = position3;
				}
				else if (member_index == 3)
				{
					transform.eulerAngles = new Vector3(10f, 85f, 45f);
					float num8 = transform.position.y - 0.04f;
					global::UnityEngine.Vector3 position4 = transform.position;
					position4.y = num8;
					transform.position = position4;
				}
			}
			else if (collection_index == TULIPS_INDEX)
			{
				transform.localScale *= 1.3f;
				float num9 = transform.position.y - 0.04f;
				global::UnityEngine.Vector3 position5 = transform.position;
				position5.y = num9;
				transform.position = position5;
				transform.eulerAngles = new Vector3(327f, 137f, 28f);
			}
			else if (collection_index == EASTER_BASKET_INDEX)
			{
				if (member_index == 3)
				{
					transform.localScale *= 0.6f;
				}
			}
			else if (collection_index == EASTER_BUNNY_INDEX)
			{
				if (member_index == 2)
				{
					transform.eulerAngles = new Vector3(38f, 323f, 335f);
				}
				else if (member_index == 3)
				{
					transform.eulerAngles = new Vector3(31f, 308f, 326f);
					transform.localScale *= 0.8f;
				}
				else
				{
					transform.localScale *= 0.8f;
				}
			}
			else if (collection_index == CHOCO_BELL_INDEX)
			{
				if (member_index == 2)
				{
					transform.localScale *= 0.7f;
				}
				else
				{
					transform.localScale *= 0.8f;
					float num10 = transform.position.y + 0.03f;
					global::UnityEngine.Vector3 position6 = transform.position;
					position6.y = num10;
					transform.position = position6;
				}
			}
		}
		// The root renderer is raised to the top render queue, like the child art pieces above.
		if ((bool)gameObject2.renderer)
		{
			gameObject2.renderer.material.renderQueue = 10000;
		}
		// The shrink comes after the tweaks, so they compound. For trees, 0.7 × 0.33 gives 0.231
		// of the prefab scale.
		transform.localScale = gameObject2.transform.localScale * 0.33f;
		m_object_being_displayed = gameObject2;
	}

	/// <summary>
	/// Routes a tapped object by tag or identity. Trinket icons show the item, the sell button
	/// sells the displayed item, and a lock icon switches the panel to that collection's bonus
	/// message.
	/// </summary>
	public virtual void Button_Up(GameObject touched_object)
	{
		if (touched_object.tag == "Trinket")
		{
			Clicked_On_Trinket(touched_object);
		}
		else if (touched_object == OBJ_B_SELL)
		{
			// Selling needs a selected collection, because Sell_Warning_Text reads it.
			if ((bool)m_collection_script_of_object_being_displayed)
			{
				m_collection_script_of_object_being_displayed.Sell_Trinket();
				Sell_Warning_Text();
			}
		}
		else if (touched_object.tag == "Lock_Icon")
		{
			OBJ_T_SELLING_WILL_LOCK.active = false;
			// Searches for the collection whose lock is the tapped object. The loop stops at the
			// first match.
			for (int i = 0; i < COLLECTIONS_ARRAY.Length; i++)
			{
				if (touched_object != COLLECTIONS_ARRAY[i].OBJ_LOCK)
				{
					continue;
				}
				Move_Sell_Area_Up();
				if ((bool)m_object_being_displayed)
				{
					m_collection_script_of_object_being_displayed.Unclick_Collectable();
					UnityEngine.Object.Destroy(m_object_being_displayed);
				}
				TRANS_SELECTED_LOCK_BOX.gameObject.active = true;
				// The lock box sits on the lock, shifted 0.001 in local z.
				TRANS_SELECTED_LOCK_BOX.position = touched_object.transform.position;
				float z = TRANS_SELECTED_LOCK_BOX.localPosition.z - 0.001f;
				global::UnityEngine.Vector3 localPosition = TRANS_SELECTED_LOCK_BOX.localPosition;
				localPosition.z = z;
				TRANS_SELECTED_LOCK_BOX.localPosition = localPosition;
				// These lines set the panel to bonus mode; Set_Sell_Display_Text undoes each of
				// them.
				OBJ_B_SELL.active = false;
				OBJ_LINE_1_COLLECTION_BONUS.active = true;
				TEXT_LINE_3_TRADE_MESSAGE.text = string.Empty;
				TEXT_LINE_2_BONUS_MESSAGE.text = COLLECTIONS_ARRAY[i].m_bonus_message;
				break;
			}
		}
	}

	/// <summary>
	/// Sets the selected background's local Y from the holiday's table, with index 0 when ads are
	/// shown and 1 otherwise. Any other game_type leaves it unchanged.
	/// </summary>
	public virtual void Move_Sell_Area_Up()
	{
		int ads_index;
		if (GameState.should_show_ads)
		{
			ads_index = 0;
		}
		else
		{
			ads_index = 1;
		}
		if (GameState.game_type == "Christmas")
		{
			Vector3 localPosition = OBJ_SELECTED_BACKGROUND.transform.localPosition;
			localPosition.y = ADS_SELECTED_BACKGROUND_POS_Y_CHRISTMAS[ads_index];
			OBJ_SELECTED_BACKGROUND.transform.localPosition = localPosition;
		}
		else if (GameState.game_type == "Valentines")
		{
			Vector3 localPosition2 = OBJ_SELECTED_BACKGROUND.transform.localPosition;
			localPosition2.y = ADS_SELECTED_BACKGROUND_POS_Y_VALENTINE[ads_index];
			OBJ_SELECTED_BACKGROUND.transform.localPosition = localPosition2;
		}
		else if (GameState.game_type == "Easter")
		{
			Vector3 localPosition3 = OBJ_SELECTED_BACKGROUND.transform.localPosition;
			localPosition3.y = ADS_SELECTED_BACKGROUND_POS_Y_EASTER[ads_index];
			OBJ_SELECTED_BACKGROUND.transform.localPosition = localPosition3;
		}
	}

	/// <summary>
	/// Shows the "selling will lock" note only when the selected collection reports that a sale
	/// would lose its bonus. It assumes a collection is selected.
	/// </summary>
	public virtual void Sell_Warning_Text()
	{
		if (m_collection_script_of_object_being_displayed.Selling_Will_Lock_Bonus())
		{
			OBJ_T_SELLING_WILL_LOCK.active = true;
		}
		else
		{
			OBJ_T_SELLING_WILL_LOCK.active = false;
		}
	}

	/// <summary>
	/// Switches the panel to sell mode: it shows the sell button and trade message, hides the bonus
	/// line, and refreshes the lock warning.
	/// </summary>
	public virtual void Set_Sell_Display_Text(string trade_message)
	{
		OBJ_B_SELL.active = true;
		OBJ_LINE_1_COLLECTION_BONUS.active = false;
		TEXT_LINE_2_BONUS_MESSAGE.text = string.Empty;
		TEXT_LINE_3_TRADE_MESSAGE.text = trade_message;
		Sell_Warning_Text();
	}

	/// <summary>
	/// Writes each in-play trinket to slot i: its set and member, world position and Euler angles,
	/// under keys such as "Christmas_s_trink_pos_x3". The count is written last. Slots above it
	/// from older saves stay stored but are not read, because Load_Trinkets_In_Game reads only that
	/// many.
	/// </summary>
	public virtual void Save_Trinkets_In_Game()
	{
		if (!m_loaded_saved_trinkets)
		{
			return;
		}
		int saved_count = 0;
		for (int i = 0; i < a_indices_trinkets_in_play_area.length; i++)
		{
			Vector2 trinket_values = (Vector2)a_indices_trinkets_in_play_area[i];
			// If the index array is longer than the object array, it logs and stops, and the count
			// written covers only the paired entries.
			if (i >= a_obj_trinkets_in_play_area.length)
			{
				UnityEngine.Debug.Log("WARNING a_indices_trinkets_in_play_area.length > a_obj_trinkets_in_play_area.length");
				break;
			}
			GameObject trinket = (GameObject)a_obj_trinkets_in_play_area[i];
			Transform trinket_transform = trinket.transform;
			PlayerPrefs.SetInt(GameState.game_type + "_s_trink_set" + i, (int)trinket_values.x);
			PlayerPrefs.SetInt(GameState.game_type + "_s_trink_member" + i, (int)trinket_values.y);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_pos_x" + i, trinket_transform.position.x);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_pos_y" + i, trinket_transform.position.y);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_pos_z" + i, trinket_transform.position.z);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_angle_x" + i, trinket_transform.eulerAngles.x);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_angle_y" + i, trinket_transform.eulerAngles.y);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_trink_angle_z" + i, trinket_transform.eulerAngles.z);
			saved_count++;
		}
		PlayerPrefs.SetInt(GameState.game_type + "_trinks_saved", saved_count);
	}

	/// <summary>
	/// Restores the saved trinkets, reading values that default to 0 for indices and 1 for
	/// transforms when missing. The flag is set first so later saves can proceed. Reading stops at
	/// the first slot with an out-of-range set or member. For example, with 9 collections a stored
	/// set of 9 gives 10 ≤ 9, which is false, so that slot and every later one are skipped.
	/// </summary>
	public virtual void Load_Trinkets_In_Game()
	{
		m_loaded_saved_trinkets = true;
		int num = sTools.Get_Pref(GameState.game_type + "_trinks_saved", 0);
		for (int num2 = 0; num2 < num; num2++)
		{
			global::UnityEngine.Vector2 value = default(global::UnityEngine.Vector2);
			value.x = sTools.Get_Pref(GameState.game_type + "_s_trink_set" + num2, 0);
			value.y = sTools.Get_Pref(GameState.game_type + "_s_trink_member" + num2, 0);
			if (!(value.x + 1f <= (float)COLLECTIONS_ARRAY.Length) || !(value.x >= 0f) || !(value.y + 1f <= (float)COLLECTIONS_ARRAY[(int)value.x].A_TRINKET_PREFABS.Length) || !(value.y >= 0f))
			{
				break;
			}
			// The index pair is pushed before the object so both arrays stay paired;
			// Destroy_If_Out_Of_Bounds may then remove both.
			a_indices_trinkets_in_play_area.Push(value);
			GameObject gameObject = COLLECTIONS_ARRAY[(int)value.x].A_TRINKET_PREFABS[(int)value.y];
			GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(gameObject, TRANS_TRINKET_SPAWN.position, TRANS_TRINKET_SPAWN.rotation);
			a_obj_trinkets_in_play_area.Push(gameObject2);
			global::UnityEngine.Transform transform = gameObject2.transform;
			// This value is the saved x position, despite the variable's name.
			float z = sTools.Get_Pref(GameState.game_type + "_s_trink_pos_x" + num2, 1f);
			global::UnityEngine.Vector3 position = transform.position;
			position.x = z;
			transform.position = position;
			float z2 = sTools.Get_Pref(GameState.game_type + "_s_trink_pos_y" + num2, 1f);
			global::UnityEngine.Vector3 position2 = transform.position;
			position2.y = z2;
			transform.position = position2;
			float z3 = sTools.Get_Pref(GameState.game_type + "_s_trink_pos_z" + num2, 1f);
			global::UnityEngine.Vector3 position3 = transform.position;
			position3.z = z3;
			transform.position = position3;
			float x = sTools.Get_Pref(GameState.game_type + "_s_trink_angle_x" + num2, 1f);
			global::UnityEngine.Vector3 eulerAngles = transform.eulerAngles;
			eulerAngles.x = x;
			transform.eulerAngles = eulerAngles;
			float y = sTools.Get_Pref(GameState.game_type + "_s_trink_angle_y" + num2, 1f);
			global::UnityEngine.Vector3 eulerAngles2 = transform.eulerAngles;
			eulerAngles2.y = y;
			transform.eulerAngles = eulerAngles2;
			float z4 = sTools.Get_Pref(GameState.game_type + "_s_trink_angle_z" + num2, 1f);
			global::UnityEngine.Vector3 eulerAngles3 = transform.eulerAngles;
			eulerAngles3.z = z4;
			transform.eulerAngles = eulerAngles3;
			Destroy_If_Out_Of_Bounds(transform);
		}
	}

	/// <summary>
	/// Checks the box x in [-1.1, 1.1], y in [-0.5, 1.5] and z in [-2.4, 1.6]. For example, a y of
	/// 1.6 gets the trinket removed. The upper checks use !(a &lt;= b), so a NaN coordinate also
	/// counts as out of bounds.
	/// </summary>
	public virtual void Destroy_If_Out_Of_Bounds(UnityEngine.Transform trinket_transform)
	{
		bool out_of_bounds = false;
		if (trinket_transform.position.x < LOAD_MIN_X || !(trinket_transform.position.x <= LOAD_MAX_X))
		{
			out_of_bounds = true;
		}
		if (trinket_transform.position.y < LOAD_MIN_Y || !(trinket_transform.position.y <= LOAD_MAX_Y))
		{
			out_of_bounds = true;
		}
		if (trinket_transform.position.z < LOAD_MIN_Z || !(trinket_transform.position.z <= LOAD_MAX_Z))
		{
			out_of_bounds = true;
		}
		if (out_of_bounds)
		{
			Remove_Trinket_From_Play(trinket_transform.gameObject);
		}
	}

	/// <summary>
	/// Each frame it first lets Scrolling apply momentum, then with a touch down it shifts the
	/// position history. Mid-touch it drags the menu by the vertical delta. On release it sets
	/// momentum after a fast flick, or raycasts a tap when total movement stayed small.
	/// </summary>
	public virtual void Update()
	{
		if (m_unlocking_display)
		{
			return;
		}
		Scrolling();
		if (InputTools.Get_Touch_Count() <= 0)
		{
			return;
		}
		global::UnityEngine.Vector2 vector = default(global::UnityEngine.Vector2);
		global::UnityEngine.Touch touch = default(global::UnityEngine.Touch);
		position_frame_before_last = position_last_frame;
		position_last_frame = position_this_frame;
		if (GameState.testing_in_editor)
		{
			position_this_frame = (Vector2)Input.mousePosition;
		}
		else
		{
			touch = Input.GetTouch(0);
			position_this_frame = touch.position;
		}
		// On Began the history is shifted again, so the next frame's delta measures from this
		// touch's start and not from the previous touch.
		if (InputTools.Phase_is_Began(touch))
		{
			position_frame_before_last = position_last_frame;
			position_last_frame = position_this_frame;
		}
		vector = position_this_frame - position_frame_before_last;
		// Dragging needs a two-frame delta above 11 pixels or a drag already in progress. For
		// example, a 20-pixel delta moves the menu 0.034 units, or 0.0119 beyond a boundary.
		if (!InputTools.Phase_is_Began(touch) && (Mathf.Abs(vector.y) > m_max_delta_y_for_button_press || m_scrolling))
		{
			float num = 0.0017f;
			float y = TRANS_COLLECTIONS_MENU.localPosition.y;
			if (y > COLLECTION_SCROLL_BOUNDRY_MAX_Y)
			{
				num *= 0.35f;
			}
			else if (y < COLLECTION_SCROLL_BOUNDRY_MIN_Y)
			{
				num *= 0.35f;
			}
			float num2 = TRANS_COLLECTIONS_MENU.localPosition.y + vector.y * num;
			global::UnityEngine.Vector3 localPosition = TRANS_COLLECTIONS_MENU.localPosition;
			localPosition.y = num2;
			TRANS_COLLECTIONS_MENU.localPosition = localPosition;
			m_scrolling = true;
		}
		if (InputTools.Phase_is_Ended(touch))
		{
			if (Mathf.Abs(vector.y) > m_max_delta_y_for_button_press)
			{
				// Momentum is 4% of the last delta, capped at ±3. A 50-pixel flick gives 2.0, and
				// a 100-pixel flick gives 4, which is capped to 3.
				m_scrolling_momentum = vector.y * 0.04f;
				if (m_scrolling_momentum < 0f)
				{
					m_scrolling_momentum = Mathf.Clamp(m_scrolling_momentum, -3f, 0f);
				}
				else if (m_scrolling_momentum > 0f)
				{
					m_scrolling_momentum = Mathf.Clamp(m_scrolling_momentum, 0f, 3f);
				}
			}
			m_scrolling = false;
		}
		if (InputTools.Phase_is_Began(touch))
		{
			m_delta_y_position_total_this_touch = 0f;
		}
		else if (InputTools.Phase_is_Ended(touch))
		{
			// A release counts as a tap only if the accumulated movement is at most 11 pixels. The
			// ray reaches 100 units from the main camera.
			if (!(m_delta_y_position_total_this_touch > m_max_delta_y_for_button_press))
			{
				Ray ray = Camera.main.ScreenPointToRay(InputTools.Get_Position(touch));
				RaycastHit hitInfo = default(RaycastHit);
				if (Physics.Raycast(ray, out hitInfo, 100f))
				{
					Button_Up(hitInfo.collider.gameObject);
				}
			}
			m_delta_y_position_total_this_touch = 0f;
		}
		else
		{
			m_delta_y_position_total_this_touch = m_delta_y_position_total_this_touch + Mathf.Abs(vector.y);
		}
	}

	/// <summary>
	/// Any touch cancels momentum. Above 0.025, momentum decays by 0.92 each frame inside the
	/// bounds, or 0.3 outside, and moves the menu by momentum × deltaTime; for example, 2.0 at 0.92
	/// per frame falls below 0.025 after about 53 frames. Below that threshold, an overscrolled
	/// menu moves back at RETURN_SPEED and snaps to the boundary instead of passing it.
	/// </summary>
	public virtual void Scrolling()
	{
		if (InputTools.Get_Touch_Count() > 0)
		{
			m_scrolling_momentum = 0f;
			return;
		}
		float y = TRANS_COLLECTIONS_MENU.localPosition.y;
		if (!(Mathf.Abs(m_scrolling_momentum) <= 0.025f))
		{
			if (y > COLLECTION_SCROLL_BOUNDRY_MAX_Y)
			{
				m_scrolling_momentum *= 0.3f;
			}
			else if (y < COLLECTION_SCROLL_BOUNDRY_MIN_Y)
			{
				m_scrolling_momentum *= 0.3f;
			}
			else
			{
				m_scrolling_momentum *= 0.92f;
			}
			float num = TRANS_COLLECTIONS_MENU.localPosition.y + m_scrolling_momentum * Time.deltaTime;
			global::UnityEngine.Vector3 localPosition = TRANS_COLLECTIONS_MENU.localPosition;
			localPosition.y = num;
			TRANS_COLLECTIONS_MENU.localPosition = localPosition;
		}
		else if (y > COLLECTION_SCROLL_BOUNDRY_MAX_Y)
		{
			// Example: y = 3.7 at 0.02 s per frame gives 3.65 and then 3.60, which is at or below
			// the bound and snaps to 3.6.
			float num2 = y - RETURN_SPEED * Time.deltaTime;
			if (num2 <= COLLECTION_SCROLL_BOUNDRY_MAX_Y)
			{
				float num3 = COLLECTION_SCROLL_BOUNDRY_MAX_Y;
				global::UnityEngine.Vector3 localPosition2 = TRANS_COLLECTIONS_MENU.localPosition;
				localPosition2.y = num3;
				TRANS_COLLECTIONS_MENU.localPosition = localPosition2;
			}
			else
			{
				float num4 = num2;
				global::UnityEngine.Vector3 localPosition3 = TRANS_COLLECTIONS_MENU.localPosition;
				localPosition3.y = num4;
				TRANS_COLLECTIONS_MENU.localPosition = localPosition3;
			}
		}
		else if (y < COLLECTION_SCROLL_BOUNDRY_MIN_Y)
		{
			float num5 = y + RETURN_SPEED * Time.deltaTime;
			if (num5 >= COLLECTION_SCROLL_BOUNDRY_MIN_Y)
			{
				float num6 = COLLECTION_SCROLL_BOUNDRY_MIN_Y;
				global::UnityEngine.Vector3 localPosition4 = TRANS_COLLECTIONS_MENU.localPosition;
				localPosition4.y = num6;
				TRANS_COLLECTIONS_MENU.localPosition = localPosition4;
			}
			else
			{
				float num7 = num5;
				global::UnityEngine.Vector3 localPosition5 = TRANS_COLLECTIONS_MENU.localPosition;
				localPosition5.y = num7;
				TRANS_COLLECTIONS_MENU.localPosition = localPosition5;
			}
		}
	}

	public virtual void Main()
	{
	}
}
