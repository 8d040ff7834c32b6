/*
 * Handles everything the pan catches, awarding XP, coins and special effects for coins and prizes.
 * Catches less than a set gap apart build a combo, shown by a stack of bonus messages; when the
 * gap runs out, Update cashes the combo into bonus points, and enough points trigger a
 * special-coin, silver-coin or trinket drop chosen by a counter kept in PlayerPrefs. Update also
 * animates the bonus message, the special-coin message and a multi-phase prize message driven by
 * boolean flags. Start_Pan_Player caches the text scale, the tutorial popup and a clone of the
 * prize message, which later catches and Update's prize animation depend on. Coin totals are saved
 * to PlayerPrefs, either at once or batched after a short delay.
 */
using System;
using UnityEngine;

[Serializable]
public class Pan_Player : MonoBehaviour
{
	public TextMesh TEXT_TOTAL_COINS;
	/// <summary>
	/// Seconds allowed between catches before the combo ends and Update applies it.
	/// </summary>
	private float MAX_DELAY_BETWEEN_COINS = 1f;
	private float m_time_of_last_coin;
	/// <summary>
	/// Current combo length, kept between 0 and TRANS_BONUS_MESSAGES.Length; 0 means no combo is
	/// running.
	/// </summary>
	private int m_coin_bonus_count;
	/// <summary>
	/// One message per combo step; the one for combo length n sits at index n-1.
	/// </summary>
	public Transform[] TRANS_BONUS_MESSAGES;
	public Transform TRANS_PRIZE_MESSAGE;
	public Transform TRANS_BLUE_COIN_MESSAGE;
	public Transform TRANS_RED_COIN_MESSAGE;
	public Transform TRANS_GIFT_COIN_MESSAGE;
	public Transform TRANS_SILVER_COIN_MESSAGE;
	public Transform TRANS_COIN_WALL_MESSAGE;
	public Transform TRANS_BONUS_XP_MESSAGE;
	private bool m_floating_special_message_up;
	/// <summary>
	/// The special message now on screen, or null when none is shown.
	/// </summary>
	private Transform m_special_recieved_message_trans;
	private float m_time_of_special_message_start;
	/// <summary>
	/// Local Y where bonus and special messages appear; they float up to BONUS_MSG_MAX_POS_Y and
	/// stop there.
	/// </summary>
	private float BONUS_MSG_START_POS_Y = -0.3f;
	private float BONUS_MSG_MAX_POS_Y = -0.08f;
	private bool m_floating_bonus_message_up;
	/// <summary>
	/// Prize message phases: floating up, waiting mid-screen, then floating to the button while
	/// shrinking; expanding runs alongside floating up.
	/// </summary>
	private bool m_prize_message_floating_up;
	private bool m_prize_waiting;
	private bool m_prize_message_floating_to_button;
	private bool m_prize_message_expanding;
	private bool m_prize_message_shrinking;
	public ParticleEmitter EMMITER_PRIZE_MESSAGE;
	private float PRIZE_MSG_EXPAND_SPEED = 1.45f;
	private float MIDSCREEN_PRIZE_MESSAGE_POS_Y = 0.18f;
	private float PRIZE_MESSAGE_SPEED = 0.9f;
	private float PRIZE_WAIT_TIME = 2.0f;
	private float PRIZE_FINAL_POS_X = 1f;
	private float m_prize_wait_start_time = 1f;
	private Vector2 DIRECTION_TO_PRIZE_BUTTON = new Vector2(1f, 1f);
	/// <summary>
	/// Clone made in Start_Pan_Player that keeps the prize message's resting position, scale and
	/// rotation for restoring after each animation.
	/// </summary>
	private Transform ORIGINAL_XFORM_OF_PRIZE_MSG;
	/// <summary>
	/// Time since the prize message began expanding, reset by Prize_Message_Start.
	/// </summary>
	private float elapsed_time;
	private float TOTAL_PRIZE_MSG_EXPAND_ANIMATION_TIME = 0.3f;
	private TutorialPopup tutorial_popup_script;
	/// <summary>
	/// Base X scale of the coin text; the digit multipliers always apply to this, so rescaling
	/// never compounds.
	/// </summary>
	private float m_coin_text_default_size;
	private float m_coin_text_3_digit_multiplier = 0.8f;
	private float m_coin_text_4_digit_multiplier = 0.65f;
	private int m_gc_obj_message_count;
	public GameObject GC_OBJS_BACK;
	public Renderer RENDERER_GC_OBJS_TEXT;
	public TextMesh TEXT_GC_OBJS;
	/// <summary>
	/// 0 until the first prize has been spawned for this game type, then 1; it selects the bonus
	/// requirement.
	/// </summary>
	private int m_got_prize_once;
	private float BONUS_MESSAGE_SPEED = 0.5f;
	public ParticleEmitter EMITTER_PLUS_COIN_FX;
	/// <summary>
	/// Running bonus points; each finished combo adds a_bonus_increments[combo length], so a combo
	/// of 3 adds 36.
	/// </summary>
	private int m_bonus_count;
	private int m_bonus_count_requirement = 83;
	private int[] a_bonus_increments = new int[]{0, 11, 23, 36, 50, 65, 81};
	/// <summary>
	/// Number of Pop_Up_Coin_Income coroutines still waiting, so the popup is cleared only when the
	/// last one ends.
	/// </summary>
	private int pop_up_count;
	public TextMesh TEXT_COIN_INCOME_POPUP;
	/// <summary>
	/// True while a delayed coin save is pending, so later deferred adds wait for that save.
	/// </summary>
	private bool m_updating_coins_pref;
	private int MAX_TRINKETS_IN_PLAY = 2;
	private int MAX_NON_SILVER_SPECIAL_COINS_IN_PLAY = 4;
	/// <summary>
	/// The saved drop counter cycles 0, 1, 2; a trinket is only considered when it equals
	/// TRINKET_DROP_FREQUENCY - 1.
	/// </summary>
	private int TRINKET_DROP_FREQUENCY = 3;
	private float m_sepcial_message_display_time = 3.0f;

	public virtual void Awake()
	{
		// Registers this component in GameState, which the other scripts use to reach it.
		GameState.pan_player_script = this;
	}

	public virtual System.Collections.IEnumerator Start_Pan_Player()
	{
		m_coin_text_default_size = TEXT_TOTAL_COINS.transform.localScale.x;
		Display_Total_Coins();
		Set_Rendering();
		// Multiplies the wait by the game speed each time this runs, so running it twice would
		// scale it twice.
		PRIZE_WAIT_TIME = PRIZE_WAIT_TIME * GameState.unpaused_game_speed;
		m_got_prize_once = sTools.Get_Pref(GameState.game_type + "_got_prize_once", 0);
		Set_Bonus_Count_Requirement();
		tutorial_popup_script = (TutorialPopup)gameObject.GetComponent(typeof(TutorialPopup));
		// The prize clone is made after this short yield, so the prize animation in Update must
		// not run before then.
		yield return new WaitForSeconds(0.01f);
		ORIGINAL_XFORM_OF_PRIZE_MSG = (Transform)UnityEngine.Object.Instantiate(TRANS_PRIZE_MESSAGE.transform, TRANS_PRIZE_MESSAGE.position, TRANS_PRIZE_MESSAGE.rotation);
	}

	public virtual void Set_Rendering()
	{
		// A render queue of 10000 draws the text after ordinary geometry, so it shows on top.
		TEXT_TOTAL_COINS.renderer.material.renderQueue = 10000;
		TEXT_TOTAL_COINS.renderer.material.color = Color.black;
		TEXT_COIN_INCOME_POPUP.renderer.material.color = Color.black;
		TEXT_COIN_INCOME_POPUP.renderer.material.renderQueue = 10000;
	}

	public virtual void Spawned_First_Prize()
	{
		// Acts only on the first prize: sets the flag, saves it and switches the requirement from
		// 40 to 83.
		if (m_got_prize_once == 0)
		{
			m_got_prize_once = 1;
			PlayerPrefs.SetInt(GameState.game_type + "_got_prize_once", 1);
			Set_Bonus_Count_Requirement();
		}
	}

	/// <summary>
	/// Before any prize has spawned, bonus points need to reach 40 to trigger a drop; after that
	/// they need 83.
	/// </summary>
	public virtual void Set_Bonus_Count_Requirement()
	{
		if (m_got_prize_once == 0)
		{
			m_bonus_count_requirement = 40;
		}
		else
		{
			m_bonus_count_requirement = 83;
		}
	}

	public virtual void OnTriggerEnter(Collider other_collider)
	{
		GameObject other_game_object = other_collider.gameObject;
		Coin coin_script = (Coin)other_game_object.GetComponent(typeof(Coin));
		// A Coin component marks a coin; otherwise only objects tagged "Trinket" are handled, and
		// anything else is ignored.
		if ((bool)coin_script)
		{
			// Type 0 is the plain coin, worth only base XP; any other type also runs its special
			// effect.
			if (coin_script.m_coin_type == 0)
			{
				GameState.progression_script.Add_XP(Progression.basic_coin_xp);
			}
			else
			{
				Apply_Special_Coin_Effect(coin_script.m_coin_type);
				if (coin_script.m_coin_type == GameState.Silver_Coin_Index)
				{
					GameState.progression_script.Add_XP(Progression.silver_coin_xp);
				}
				else
				{
					GameState.progression_script.Add_XP(Progression.special_non_silver_coin_xp);
				}
				if (GameState.bonus_xp_for_prizes_and_special_coins > 0)
				{
					// Bonus XP is added as one more than the GameState value, whenever that value
					// is positive.
					GameState.progression_script.Add_XP(GameState.bonus_xp_for_prizes_and_special_coins + 1);
				}
			}
			// Every coin type counts toward the combo, and every coin adds 1 with a deferred save.
			Coin_Drop_Bonus(coin_script.m_coin_type);
			StartCoroutine_Auto(Add_Coin_To_Player(1, false));
			GameState.sound_script.play_collision_sfx("new_coin");
			// Velocity is zeroed before the spawner takes the coin back.
			other_game_object.rigidbody.velocity = new Vector3(0f, 0f, 0f);
			GameState.spawner_script.Remove_Coin(other_game_object);
			if (coin_script.m_coin_type != 0)
			{
				// After a special coin is removed, the saved list of special coins is rewritten.
				GameState.spawner_script.Save_Special_Coins_In_Game();
			}
		}
		else if (other_game_object.tag == "Trinket")
		{
			GameState.progression_script.Add_XP(Progression.prize_coin_xp);
			if (GameState.bonus_xp_for_prizes_and_special_coins > 0)
			{
				GameState.progression_script.Add_XP(GameState.bonus_xp_for_prizes_and_special_coins + 1);
			}
			GameState.collections_manager_script.StartCoroutine_Auto(GameState.collections_manager_script.Trinket_Recieved(other_game_object));
			GameState.sound_script.play_character_sfx("prize_recieved");
			// Starts the prize message animation that Update drives.
			Prize_Message_Start();
		}
	}

	/// <summary>
	/// Shows "+amount" and particles for 3 seconds; overlapping calls replace the text, and the
	/// last one to finish clears it.
	/// </summary>
	public virtual System.Collections.IEnumerator Pop_Up_Coin_Income(int amount)
	{
		pop_up_count++;
		TEXT_COIN_INCOME_POPUP.text = "+" + amount;
		EMITTER_PLUS_COIN_FX.emit = true;
		yield return new WaitForSeconds(3f);
		pop_up_count--;
		if (pop_up_count <= 0)
		{
			TEXT_COIN_INCOME_POPUP.text = string.Empty;
			EMITTER_PLUS_COIN_FX.emit = false;
		}
	}

	/// <summary>
	/// The total and display change at once; a save either happens now or is batched. Example:
	/// deferred adds at 0s and 0.5s; the second breaks out because a save is pending, and the save
	/// at 1.5s writes the total including both.
	/// </summary>
	public virtual System.Collections.IEnumerator Add_Coin_To_Player(int amount, bool update_pref_now)
	{
		if (amount != 0)
		{
			GameState.player_coins += amount;
			Display_Total_Coins();
			if (update_pref_now)
			{
				PlayerPrefs.SetInt(GameState.game_type + "_total_coins", GameState.player_coins);
			}
			else
			{
				if (m_updating_coins_pref)
				{
					yield break;
				}
				m_updating_coins_pref = true;
				yield return new WaitForSeconds(1.5f);
				m_updating_coins_pref = false;
				PlayerPrefs.SetInt(GameState.game_type + "_total_coins", GameState.player_coins);
			}
		}
	}

	/// <summary>
	/// Shrinks the text at 100 and 1000 coins; below 100 the scale is left as it is.
	/// </summary>
	public virtual void Display_Total_Coins()
	{
		float scale;
		TEXT_TOTAL_COINS.text = GameState.player_coins.ToString();
		if (GameState.player_coins >= 1000)
		{
			scale = m_coin_text_default_size * m_coin_text_4_digit_multiplier;
			TEXT_TOTAL_COINS.transform.localScale = new Vector3(scale, scale, scale);
		}
		else if (GameState.player_coins >= 100)
		{
			scale = m_coin_text_default_size * m_coin_text_3_digit_multiplier;
			TEXT_TOTAL_COINS.transform.localScale = new Vector3(scale, scale, scale);
		}
	}

	public virtual void Coin_Drop_Bonus(int coin_type)
	{
		m_time_of_last_coin = Time.time;
		m_coin_bonus_count++;
		// Past the last message the count stays at the cap, so further catches only refresh the
		// combo timer.
		if (m_coin_bonus_count <= TRANS_BONUS_MESSAGES.Length)
		{
			Display_Coin_Bonus(m_coin_bonus_count, coin_type);
		}
		else
		{
			m_coin_bonus_count = TRANS_BONUS_MESSAGES.Length;
		}
	}

	/// <summary>
	/// A new combo step takes the previous message's height, and the previous message is hidden at
	/// -50. The first step starts at BONUS_MSG_START_POS_Y; if it was a special coin it sits 0.2
	/// lower and does not float until the next step.
	/// </summary>
	public virtual void Display_Coin_Bonus(int count, int coin_type)
	{
		tutorial_popup_script.Check_Tutorial(count, 0);
		if (count >= 1)
		{
			m_floating_bonus_message_up = true;
			if (count != 1)
			{
				float previous_y = TRANS_BONUS_MESSAGES[count - 2].localPosition.y;
				Vector3 current_position = TRANS_BONUS_MESSAGES[count - 1].localPosition;
				current_position.y = previous_y;
				TRANS_BONUS_MESSAGES[count - 1].localPosition = current_position;
				Vector3 previous_position = TRANS_BONUS_MESSAGES[count - 2].localPosition;
				previous_position.y = -50f;
				TRANS_BONUS_MESSAGES[count - 2].localPosition = previous_position;
			}
			else
			{
				Vector3 start_position = TRANS_BONUS_MESSAGES[count - 1].localPosition;
				start_position.y = BONUS_MSG_START_POS_Y;
				TRANS_BONUS_MESSAGES[count - 1].localPosition = start_position;
				if (coin_type > 0)
				{
					m_floating_bonus_message_up = false;
					float lowered_y = TRANS_BONUS_MESSAGES[count - 1].localPosition.y - 0.2f;
					Vector3 lowered_position = TRANS_BONUS_MESSAGES[count - 1].localPosition;
					lowered_position.y = lowered_y;
					TRANS_BONUS_MESSAGES[count - 1].localPosition = lowered_position;
				}
			}
		}
	}

	/// <summary>
	/// A new message takes the current one's height, and the current one is moved to 50; with none
	/// shown it starts at BONUS_MSG_START_POS_Y. Either way the display timer restarts.
	/// </summary>
	public virtual void Display_Special_Message(Transform transform_to_display)
	{
		if ((bool)m_special_recieved_message_trans)
		{
			float previous_y = m_special_recieved_message_trans.localPosition.y;
			Vector3 new_position = transform_to_display.localPosition;
			new_position.y = previous_y;
			transform_to_display.localPosition = new_position;
			Vector3 previous_position = m_special_recieved_message_trans.localPosition;
			previous_position.y = 50f;
			m_special_recieved_message_trans.localPosition = previous_position;
		}
		else
		{
			Vector3 start_position = transform_to_display.localPosition;
			start_position.y = BONUS_MSG_START_POS_Y;
			transform_to_display.localPosition = start_position;
		}
		m_special_recieved_message_trans = transform_to_display;
		m_floating_special_message_up = true;
		m_time_of_special_message_start = Time.time;
	}

	public virtual void Apply_Coin_Bonus(int count)
	{
		// Combos longer than 6 are clamped, so they all add 81.
		count = Mathf.Clamp(count, 0, a_bonus_increments.Length - 1);
		m_bonus_count += a_bonus_increments[count];
		// Combos of 4 or more also turn a random coin silver.
		if (count > 3)
		{
			GameState.spawner_script.StartCoroutine_Auto(GameState.spawner_script.Convert_Random_Coin_To_Special(false, GameState.Silver_Coin_Index));
		}
		// The GameState modifier lowers the requirement. Example: requirement 83, modifier 0;
		// combos adding 50 then 36 give 86, which resets the points and triggers a drop.
		if (m_bonus_count >= m_bonus_count_requirement - GameState.bonus_special_drop_frequency_modifier[GameState.drop_frequency_bonus_index])
		{
			m_bonus_count = 0;
			Determine_Bonus_Type();
		}
	}

	/// <summary>
	/// Counts non-silver and red special coins in play, then reads the saved drop counter. With
	/// room for both a special coin and a trinket, the counter gives special, special, trinket in
	/// turn. When the preferred choice has no room, a silver coin is made instead. The counter
	/// always advances, wraps at 3 and is saved.
	/// </summary>
	public virtual void Determine_Bonus_Type()
	{
		bool room_for_trinket = GameState.collections_manager_script.a_obj_trinkets_in_play_area.length < MAX_TRINKETS_IN_PLAY;
		int non_silver_count = 0;
		int red_count = 0;
		foreach (GameObject coin_object in GameState.spawner_script.m_special_coins_in_game)
		{
			Coin coin_script = (Coin)coin_object.GetComponent(typeof(Coin));
			if (!coin_script.Is_Silver_Coin())
			{
				non_silver_count++;
			}
			if (coin_script.Is_Red_Coin())
			{
				red_count++;
			}
		}
		bool room_for_special = non_silver_count < MAX_NON_SILVER_SPECIAL_COINS_IN_PLAY;
		int drop_counter = sTools.Get_Pref(GameState.game_type + "_special_drop_counter", 2);
		if (room_for_special && drop_counter != TRINKET_DROP_FREQUENCY - 1)
		{
			int total_coins = GameState.spawner_script.Get_Total_Coins();
			// A red coin (type 2) is made only when more than 60 coins are on the table and no red
			// coin is present.
			if (total_coins > 60 && red_count <= 0)
			{
				GameState.spawner_script.StartCoroutine_Auto(GameState.spawner_script.Convert_Random_Coin_To_Special(false, 2));
			}
			else
			{
				GameState.spawner_script.StartCoroutine_Auto(GameState.spawner_script.Convert_Random_Coin_To_Special(true, 0));
			}
			drop_counter++;
		}
		else if (room_for_trinket && drop_counter == TRINKET_DROP_FREQUENCY - 1)
		{
			GameState.collections_manager_script.StartCoroutine_Auto(GameState.collections_manager_script.Spawn_Random_Trinket(false));
			drop_counter++;
		}
		else
		{
			GameState.spawner_script.StartCoroutine_Auto(GameState.spawner_script.Convert_Random_Coin_To_Special(false, GameState.Silver_Coin_Index));
			drop_counter++;
		}
		drop_counter %= TRINKET_DROP_FREQUENCY;
		PlayerPrefs.SetInt(GameState.game_type + "_special_drop_counter", drop_counter);
	}

	/// <summary>
	/// Each type from 1 to 10 sets a coin value and may start an effect or message; other types
	/// give 0 and nothing happens. The popup shows value + 1, matching the total once
	/// OnTriggerEnter adds the base coin.
	/// </summary>
	public virtual void Apply_Special_Coin_Effect(int coin_type)
	{
		int coin_value = 0;
		if (coin_type == 1)
		{
			coin_value += GameState.bonus_blue_coin_value_increase[GameState.special_coin_value_bonus_index];
			GameState.game_script.Coin_Shower();
			Display_Special_Message(TRANS_BLUE_COIN_MESSAGE);
		}
		else if (coin_type == 2)
		{
			coin_value += GameState.bonus_red_coin_value_increase[GameState.special_coin_value_bonus_index];
			GameState.game_script.StartCoroutine_Auto(GameState.game_script.Drop_Giant_Coin());
			Display_Special_Message(TRANS_RED_COIN_MESSAGE);
		}
		else if (coin_type == 3)
		{
			coin_value += GameState.bonus_lightblue_coin_value_increase[GameState.special_coin_value_bonus_index];
			GameState.game_script.StartCoroutine_Auto(GameState.game_script.Fill_Holes_Start());
			Display_Special_Message(TRANS_COIN_WALL_MESSAGE);
		}
		else if (coin_type == 4)
		{
			coin_value += GameState.bonus_silver_coin_value_increase[GameState.special_coin_value_bonus_index];
			// Silver adds one coin on top of its bonus table entry.
			coin_value++;
			GameState.sound_script.play_menu_sfx("sell");
			Display_Special_Message(TRANS_SILVER_COIN_MESSAGE);
		}
		else if (coin_type == 5)
		{
			// Type 5 only adds value, with no message or effect.
			coin_value += GameState.bonus_GC_coin_value_increase[GameState.special_coin_value_bonus_index];
			coin_value++;
		}
		else if (coin_type == 6)
		{
			coin_value += GameState.bonus_XP_coin_value_increase[GameState.special_coin_value_bonus_index];
			GameState.sound_script.play_menu_sfx("sell");
			Display_Special_Message(TRANS_BONUS_XP_MESSAGE);
			GameState.progression_script.Add_XP(15);
			coin_value++;
		}
		else if (coin_type == 7)
		{
			coin_value += GameState.bonus_XP_coin_value_increase[GameState.special_coin_value_bonus_index];
			GameState.sound_script.play_menu_sfx("sell");
			Display_Special_Message(TRANS_BONUS_XP_MESSAGE);
			GameState.progression_script.Add_XP(30);
			coin_value++;
		}
		else if (coin_type == 8)
		{
			coin_value += GameState.bonus_XP_coin_value_increase[GameState.special_coin_value_bonus_index];
			GameState.sound_script.play_menu_sfx("sell");
			Display_Special_Message(TRANS_BONUS_XP_MESSAGE);
			GameState.progression_script.Add_XP(50);
			coin_value++;
		}
		else if (coin_type == 9)
		{
			coin_value += GameState.bonus_giant_coin_value_increase[GameState.special_coin_value_bonus_index];
			// The giant coin adds 4 on top of its bonus, and may also spawn a trinket when the
			// giant prize bonus is unlocked.
			coin_value += 4;
			GameState.sound_script.play_menu_sfx("sell");
			Display_Special_Message(TRANS_SILVER_COIN_MESSAGE);
			if (GameState.giant_coin_prize_bonus_index > 0)
			{
				GameState.collections_manager_script.StartCoroutine_Auto(GameState.collections_manager_script.Spawn_Random_Trinket(true));
			}
		}
		else if (coin_type == 10)
		{
			coin_value += GameState.bonus_GC_coin_value_increase[GameState.special_coin_value_bonus_index];
			GameState.spawner_script.Special_Coins_Effect();
			Display_Special_Message(TRANS_GIFT_COIN_MESSAGE);
			coin_value++;
		}
		else
		{
			coin_value = 0;
		}
		if (coin_value > 0)
		{
			StartCoroutine_Auto(Add_Coin_To_Player(coin_value, false));
			StartCoroutine_Auto(Pop_Up_Coin_Income(coin_value + 1));
		}
	}

	public virtual void Prize_Message_Start()
	{
		m_prize_message_floating_up = true;
		m_prize_message_expanding = true;
		m_prize_message_floating_to_button = false;
		m_prize_message_shrinking = false;
		m_prize_waiting = false;
		EMMITER_PRIZE_MESSAGE.emit = true;
		// Starts one unit in front of the main camera at zero scale, so it grows from nothing
		// while rising.
		TRANS_PRIZE_MESSAGE.position = Camera.mainCamera.transform.position + Camera.mainCamera.transform.forward;
		TRANS_PRIZE_MESSAGE.localScale = new Vector3(0f, 0f, 0f);
		elapsed_time = 0f;
	}

	public virtual void Update()
	{
		if (m_coin_bonus_count > 0)
		{
			// The message for the current combo length is the one on screen.
			Transform bonus_message = TRANS_BONUS_MESSAGES[m_coin_bonus_count - 1];
			if (m_floating_bonus_message_up)
			{
				float step = Time.deltaTime * BONUS_MESSAGE_SPEED;
				float new_y = bonus_message.localPosition.y + step;
				if (!(new_y < BONUS_MSG_MAX_POS_Y))
				{
					Vector3 max_position = bonus_message.localPosition;
					max_position.y = BONUS_MSG_MAX_POS_Y;
					bonus_message.localPosition = max_position;
				}
				else
				{
					Vector3 raised_position = bonus_message.localPosition;
					raised_position.y = new_y;
					bonus_message.localPosition = raised_position;
				}
			}
			// Once the gap since the last catch exceeds the limit, the combo is cashed in, its
			// message hidden and the count reset.
			if (!(Time.time - m_time_of_last_coin <= MAX_DELAY_BETWEEN_COINS))
			{
				Apply_Coin_Bonus(m_coin_bonus_count);
				Vector3 hidden_position = bonus_message.localPosition;
				hidden_position.y = -50f;
				bonus_message.localPosition = hidden_position;
				m_coin_bonus_count = 0;
				m_floating_bonus_message_up = false;
			}
		}
		// Read before the checks below, because the timeout branch sets the field to null.
		Transform special_message = m_special_recieved_message_trans;
		if (m_floating_special_message_up)
		{
			float step = Time.deltaTime * BONUS_MESSAGE_SPEED;
			float new_y = special_message.localPosition.y + step;
			if (!(new_y < BONUS_MSG_MAX_POS_Y))
			{
				Vector3 max_position = special_message.localPosition;
				max_position.y = BONUS_MSG_MAX_POS_Y;
				special_message.localPosition = max_position;
			}
			else
			{
				Vector3 raised_position = special_message.localPosition;
				raised_position.y = new_y;
				special_message.localPosition = raised_position;
			}
		}
		if (m_floating_special_message_up)
		{
			// After the display time the message is hidden and the reference cleared, so the next
			// special message starts at the start height.
			if (!(Time.time - m_time_of_special_message_start <= m_sepcial_message_display_time))
			{
				Vector3 hidden_position = special_message.localPosition;
				hidden_position.y = -50f;
				special_message.localPosition = hidden_position;
				m_floating_special_message_up = false;
				m_special_recieved_message_trans = null;
			}
		}
		// The else-if chain runs only one phase per frame: rising to mid-screen, waiting, then
		// moving toward the button.
		if (m_prize_message_floating_up)
		{
			float step = Time.deltaTime * PRIZE_MESSAGE_SPEED;
			float new_y = TRANS_PRIZE_MESSAGE.localPosition.y + step;
			if (!(new_y < MIDSCREEN_PRIZE_MESSAGE_POS_Y))
			{
				Vector3 mid_position = TRANS_PRIZE_MESSAGE.localPosition;
				mid_position.y = MIDSCREEN_PRIZE_MESSAGE_POS_Y;
				TRANS_PRIZE_MESSAGE.localPosition = mid_position;
				m_prize_wait_start_time = Time.time;
				m_prize_message_floating_up = false;
				m_prize_waiting = true;
			}
			else
			{
				Vector3 raised_position = TRANS_PRIZE_MESSAGE.localPosition;
				raised_position.y = new_y;
				TRANS_PRIZE_MESSAGE.localPosition = raised_position;
			}
		}
		else if (m_prize_message_floating_to_button)
		{
			float step = Time.deltaTime * PRIZE_MESSAGE_SPEED;
			float new_x = TRANS_PRIZE_MESSAGE.localPosition.x + step * DIRECTION_TO_PRIZE_BUTTON.x;
			float new_y = TRANS_PRIZE_MESSAGE.localPosition.y + step * DIRECTION_TO_PRIZE_BUTTON.y;
			// When X reaches PRIZE_FINAL_POS_X the message snaps back to the cloned resting
			// transform and the shrinking ends.
			if (!(new_x < PRIZE_FINAL_POS_X))
			{
				TRANS_PRIZE_MESSAGE.transform.position = ORIGINAL_XFORM_OF_PRIZE_MSG.position;
				TRANS_PRIZE_MESSAGE.transform.localScale = ORIGINAL_XFORM_OF_PRIZE_MSG.localScale;
				TRANS_PRIZE_MESSAGE.transform.rotation = ORIGINAL_XFORM_OF_PRIZE_MSG.rotation;
				m_prize_message_floating_to_button = false;
				m_prize_message_shrinking = false;
			}
			else
			{
				Vector3 x_position = TRANS_PRIZE_MESSAGE.localPosition;
				x_position.x = new_x;
				TRANS_PRIZE_MESSAGE.localPosition = x_position;
				Vector3 y_position = TRANS_PRIZE_MESSAGE.localPosition;
				y_position.y = new_y;
				TRANS_PRIZE_MESSAGE.localPosition = y_position;
			}
		}
		else if (m_prize_waiting && !(Time.time - m_prize_wait_start_time <= PRIZE_WAIT_TIME))
		{
			// After PRIZE_WAIT_TIME at mid-screen, the message starts moving to the button and
			// shrinking, and its particles stop.
			m_prize_message_floating_to_button = true;
			m_prize_message_shrinking = true;
			m_prize_waiting = false;
			EMMITER_PRIZE_MESSAGE.emit = false;
		}
		if (m_prize_message_expanding)
		{
			elapsed_time += Time.deltaTime;
			// Scale grows linearly with progress; for example, 0.15 s into the 0.3 s expansion it
			// is at half its resting scale.
			float progress = elapsed_time / TOTAL_PRIZE_MSG_EXPAND_ANIMATION_TIME;
			if (!(progress <= 1f))
			{
				m_prize_message_expanding = false;
			}
			else
			{
				TRANS_PRIZE_MESSAGE.localScale = ORIGINAL_XFORM_OF_PRIZE_MSG.localScale * progress;
			}
		}
		else if (m_prize_message_shrinking)
		{
			// Shrinks by a fraction of the current scale each frame; at 60 fps that is 1/60 × 1.45
			// × 3 ≈ 7.25% per frame.
			float shrink = Time.deltaTime * PRIZE_MSG_EXPAND_SPEED * 3f;
			TRANS_PRIZE_MESSAGE.localScale = TRANS_PRIZE_MESSAGE.localScale - TRANS_PRIZE_MESSAGE.localScale * shrink;
		}
	}

	public virtual void Main()
	{
	}
}
