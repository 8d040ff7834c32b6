/*
 * Tracks one trinket collection: how many of each collectable the player owns, the tier reached,
 * and the lock/tier icon that shows it. Counts live in PlayerPrefs under keys built from
 * GameState.game_type, "_collectable", m_collection_index and the slot index, e.g.
 * "Christmas_collectable" + 3 + 0 gives "Christmas_collectable30". Start waits a second, fills in
 * the texts and bonus key through Set_Messages, then shows the tier from Get_Tier. Clicking a slot
 * selects it for Sell_Trinket, which takes one item off its count. Update_Tier_Status then sets
 * the tier to the lowest count across all slots, drops or raises the icon, saves that tier and
 * reapplies the collection's bonus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Collection : MonoBehaviour
{
	/// <summary>
	/// Slot number of this collection within the pref keys. It is also passed to the manager's
	/// Unlocking_Display when the tier rises.
	/// </summary>
	public int m_collection_index;

	/// <summary>
	/// Slot currently selected by Clicked_Collectable; it is not serialized, so it starts at 0 on
	/// load. Sell_Trinket and Unclick_Collectable act on it.
	/// </summary>
	[NonSerialized]
	public int m_object_on_display_index;

	/// <summary>
	/// Coins paid for each item sold; it is also put into m_sell_message when Set_Messages runs.
	/// </summary>
	public int TRINKET_VALUE;

	/// <summary>
	/// One text per collectable slot. Its length sets how many slots Update_Tier_Status and
	/// Selling_Will_Lock_Bonus scan.
	/// </summary>
	public TextMesh[] A_COLLECTABLES_TEXT;

	public string COLLECTION_TYPE;

	public string m_bonus_message;

	private string m_sell_message;

	/// <summary>
	/// Read with the same index as A_COLLECTABLES_TEXT, so it needs at least as many entries.
	/// </summary>
	public GameObject[] A_TRINKET_PREFABS;

	public float BEST_VISIBILITY_POS_Y;

	public GameObject OBJ_LOCK;

	/// <summary>
	/// PlayerPrefs key for the saved tier. It is null until Set_Messages finds a matching event and
	/// type.
	/// </summary>
	private string m_bonus_pref_string;

	/// <summary>
	/// Upper cap on the tier that Update_Tier_Status can reach, even when every slot holds more
	/// items.
	/// </summary>
	private int MAX_TIER;

	public Collection()
	{
		MAX_TIER = 6;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		// Render queue 4000 draws the lock after the collectable texts, which Clicked_Collectable
		// sets to 3400.
		OBJ_LOCK.renderer.material.renderQueue = 4000;
		// After this one-second wait, m_sell_message and m_bonus_pref_string are still unset.
		// Clicking or selling earlier would use null values.
		yield return new WaitForSeconds(1f);
		Set_Messages();
		Switch_Tier_Icon(Get_Tier());
	}

	/// <summary>
	/// Waits 0.1 seconds and then parents the lock icon to this collection, so the icon moves with
	/// it.
	/// </summary>
	public virtual System.Collections.IEnumerator Attach_Lock_Icon()
	{
		yield return new WaitForSeconds(0.1f);
		OBJ_LOCK.transform.parent = transform;
	}

	/// <summary>
	/// The tier is used directly as an index into the manager's texture array. That array needs
	/// entries for 0 through MAX_TIER and for any value Get_Tier can return.
	/// </summary>
	public virtual void Switch_Tier_Icon(int tier)
	{
		OBJ_LOCK.renderer.material.mainTexture = GameState.collections_manager_script.TEXTURE_LOCK_AND_TIERS[tier];
	}

	/// <summary>
	/// The tier is the smallest count over all slots, capped at MAX_TIER. Example with counts 2, 4,
	/// 3 and a current tier of 3: lowest_count is 2, so Drop_Tier(2) runs. With counts 7, 9, 8 the
	/// value is capped at 6, and Raise_Tier(6) runs if the current tier is below that. The method
	/// always returns true.
	/// </summary>
	public virtual bool Update_Tier_Status()
	{
		int tier = Get_Tier();
		// Slot 0 seeds the minimum, which is why the loop below starts at 1. An empty
		// A_COLLECTABLES_TEXT still reads slot 0.
		int lowest_count = sTools.Get_Pref(GameState.game_type + "_collectable" + m_collection_index + "0", 0);
		for (int n = 1; n < A_COLLECTABLES_TEXT.Length; n++)
		{
			int count = sTools.Get_Pref(GameState.game_type + "_collectable" + m_collection_index + n, 0);
			if (count < lowest_count)
			{
				lowest_count = count;
			}
		}
		if (lowest_count > MAX_TIER)
		{
			lowest_count = MAX_TIER;
		}
		// The old tier comes from GameState through Get_Tier, not from m_bonus_pref_string. Equal
		// values change no icon, but the pref is still saved and the bonus still reapplied.
		if (tier > lowest_count)
		{
			// The drop is delayed by a coroutine on this object. The raise goes through the
			// manager's unlocking display.
			StartCoroutine_Auto(Drop_Tier(lowest_count));
		}
		else if (lowest_count > tier)
		{
			Raise_Tier(lowest_count);
		}
		// Saved before Apply_Collection_Bonus, so GameState setters that read this key see the new
		// tier.
		PlayerPrefs.SetInt(m_bonus_pref_string, lowest_count);
		Apply_Collection_Bonus(lowest_count);
		return true;
	}

	/// <summary>
	/// Waits half a second before swapping the icon down and playing the relock sound.
	/// </summary>
	public virtual System.Collections.IEnumerator Drop_Tier(int new_tier)
	{
		yield return new WaitForSeconds(0.5f);
		Switch_Tier_Icon(new_tier);
		GameState.sound_script.play_menu_sfx("collection_relocked");
	}

	public virtual void Raise_Tier(int tier)
	{
		// The coroutine is started on the manager, so it runs on the manager object rather than
		// this one.
		GameState.collections_manager_script.StartCoroutine_Auto(GameState.collections_manager_script.Unlocking_Display(m_collection_index, tier));
	}

	/// <summary>
	/// Removes one of the selected item and pays TRINKET_VALUE coins through the player script's
	/// coroutine. With a zero count it only plays the "cant_sell" sound.
	/// </summary>
	public virtual void Sell_Trinket()
	{
		bool bonus_will_lock = Selling_Will_Lock_Bonus();
		// The string.Empty keeps the key a plain string concatenation, in the same format as the
		// keys built elsewhere.
		string pref_string = GameState.game_type + "_collectable" + m_collection_index + string.Empty + m_object_on_display_index;
		int count = sTools.Get_Pref(pref_string, 0);
		if (count > 0)
		{
			GameState.sound_script.play_menu_sfx("sell");
			count--;
			PlayerPrefs.SetInt(pref_string, count);
			// Keeps the on-screen "xN" label in step with the saved count.
			A_COLLECTABLES_TEXT[m_object_on_display_index].text = "x" + count;
			GameState.pan_player_script.StartCoroutine_Auto(GameState.pan_player_script.Add_Coin_To_Player(TRINKET_VALUE, true));
		}
		else
		{
			GameState.sound_script.play_menu_sfx("cant_sell");
		}
		// Runs whether or not an item was sold, so the tier and bonus are checked again either
		// way.
		Update_Tier_Status();
	}

	/// <summary>
	/// Moves the shared selection box 100 world units down on y and turns the selected label back
	/// to white.
	/// </summary>
	public virtual void Unclick_Collectable()
	{
		float new_y = GameState.collections_manager_script.TRANS_SELECTION_BOX.position.y - 100f;
		Vector3 position = GameState.collections_manager_script.TRANS_SELECTION_BOX.position;
		position.y = new_y;
		GameState.collections_manager_script.TRANS_SELECTION_BOX.position = position;
		A_COLLECTABLES_TEXT[m_object_on_display_index].renderer.material.color = Color.white;
	}

	/// <summary>
	/// Finds which slot's text was clicked and highlights it. It returns that slot's trinket
	/// prefab. If no text matches, the last selected index is kept.
	/// </summary>
	public virtual GameObject Clicked_Collectable(GameObject clicked_object)
	{
		int i = 0;
		while (i < A_COLLECTABLES_TEXT.Length)
		{
			if (clicked_object == A_COLLECTABLES_TEXT[i].gameObject)
			{
				m_object_on_display_index = i;
				break;
			}
			i++;
		}
		// Hides the manager's locked-item box while a collectable is selected.
		GameState.collections_manager_script.TRANS_SELECTED_LOCK_BOX.gameObject.SetActive(false);
		A_COLLECTABLES_TEXT[m_object_on_display_index].renderer.material.color = Color.black;
		// Queue 3400 is below the lock icon's 4000, so the lock still draws on top of the selected
		// text.
		A_COLLECTABLES_TEXT[m_object_on_display_index].renderer.material.renderQueue = 3400;
		GameState.collections_manager_script.TRANS_SELECTION_BOX.position = A_COLLECTABLES_TEXT[m_object_on_display_index].transform.position;
		// Reparenting to the manager after the world-space move lets the small y offset below be
		// applied in the manager's local space.
		GameState.collections_manager_script.TRANS_SELECTION_BOX.parent = GameState.collections_manager_script.transform;
		float new_y = GameState.collections_manager_script.TRANS_SELECTION_BOX.localPosition.y + 0.02f;
		Vector3 localPosition = GameState.collections_manager_script.TRANS_SELECTION_BOX.localPosition;
		localPosition.y = new_y;
		GameState.collections_manager_script.TRANS_SELECTION_BOX.localPosition = localPosition;
		// Uses the sell text set in Set_Messages. Before that has run, it passes null.
		GameState.collections_manager_script.Set_Sell_Display_Text(m_sell_message);
		return A_TRINKET_PREFABS[m_object_on_display_index];
	}

	/// <summary>
	/// Returns true only when the selected slot holds exactly 1 item and every slot holds at least
	/// 1. In that case, selling would drop the minimum count, and so the tier, to 0. Example:
	/// counts 1, 3, 2 with slot 0 selected returns true; selecting slot 1 returns false.
	/// </summary>
	public virtual bool Selling_Will_Lock_Bonus()
	{
		if (sTools.Get_Pref(GameState.game_type + "_collectable" + m_collection_index + m_object_on_display_index, 0) != 1)
		{
			return false;
		}
		for (int i = 0; i < A_COLLECTABLES_TEXT.Length; i++)
		{
			if (sTools.Get_Pref(GameState.game_type + "_collectable" + m_collection_index + i, 0) < 1)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Maps the collection type to the GameState field that holds its current bonus tier. The
	/// Christmas, Valentines and Easter sets share fields in parallel, e.g. "Flowers", "Figurines"
	/// and "EggsOne" all read coin_regen_bonus_index.
	/// </summary>
	public virtual int Get_Tier()
	{
		int returned;
		if (COLLECTION_TYPE == "Flowers")
		{
			returned = GameState.coin_regen_bonus_index;
		}
		else if (COLLECTION_TYPE == "Bears")
		{
			returned = GameState.coin_walls_bonus_index;
		}
		else if (COLLECTION_TYPE == "Bracelets")
		{
			returned = GameState.special_coin_value_bonus_index;
		}
		else if (COLLECTION_TYPE == "Hearts")
		{
			returned = GameState.drop_frequency_bonus_index;
		}
		else if (COLLECTION_TYPE == "Roses")
		{
			returned = GameState.save_from_sides_bonus_index;
		}
		else if (COLLECTION_TYPE == "Chocolates")
		{
			returned = GameState.regen_limit_bonus_index;
		}
		else if (COLLECTION_TYPE == "Rings")
		{
			returned = GameState.coin_shower_bonus_index;
		}
		else if (COLLECTION_TYPE == "Candies")
		{
			returned = GameState.bonus_xp_for_prizes_and_special_coins;
		}
		else if (COLLECTION_TYPE == "Figurines")
		{
			returned = GameState.coin_regen_bonus_index;
		}
		else if (COLLECTION_TYPE == "Bells")
		{
			returned = GameState.coin_walls_bonus_index;
		}
		else if (COLLECTION_TYPE == "Santa Suit")
		{
			returned = GameState.special_coin_value_bonus_index;
		}
		else if (COLLECTION_TYPE == "Christmas Trees")
		{
			returned = GameState.drop_frequency_bonus_index;
		}
		else if (COLLECTION_TYPE == "Wreaths")
		{
			returned = GameState.save_from_sides_bonus_index;
		}
		else if (COLLECTION_TYPE == "Stars")
		{
			returned = GameState.regen_limit_bonus_index;
		}
		else if (COLLECTION_TYPE == "Presents")
		{
			returned = GameState.coin_shower_bonus_index;
		}
		else if (COLLECTION_TYPE == "Ornaments")
		{
			returned = GameState.bonus_xp_for_prizes_and_special_coins;
		}
		else if (COLLECTION_TYPE == "Sugar Cookies")
		{
			returned = GameState.giant_coin_prize_bonus_index;
		}
		else if (COLLECTION_TYPE == "EggsOne")
		{
			returned = GameState.coin_regen_bonus_index;
		}
		else if (COLLECTION_TYPE == "ChocoBunny")
		{
			returned = GameState.coin_walls_bonus_index;
		}
		else if (COLLECTION_TYPE == "Tulips")
		{
			returned = GameState.special_coin_value_bonus_index;
		}
		else if (COLLECTION_TYPE == "Basket")
		{
			returned = GameState.drop_frequency_bonus_index;
		}
		else if (COLLECTION_TYPE == "EasterBunny")
		{
			returned = GameState.save_from_sides_bonus_index;
		}
		else if (COLLECTION_TYPE == "EggsTwo")
		{
			returned = GameState.regen_limit_bonus_index;
		}
		else if (COLLECTION_TYPE == "ChocoBell")
		{
			returned = GameState.coin_shower_bonus_index;
		}
		else if (COLLECTION_TYPE == "EasterHat")
		{
			returned = GameState.bonus_xp_for_prizes_and_special_coins;
		}
		else if (COLLECTION_TYPE == "Chicks")
		{
			returned = GameState.giant_coin_prize_bonus_index;
		}
		else
		{
			Debug.LogWarning("No prize set found: " + COLLECTION_TYPE);
			returned = 0;
		}
		return returned;
	}

	/// <summary>
	/// Picks the GameState recalculation that matches this collection's bonus, grouping the three
	/// events' equivalent types. completed_value is not read in this body.
	/// </summary>
	public virtual void Apply_Collection_Bonus(int completed_value)
	{
		if (COLLECTION_TYPE == "Figurines" || COLLECTION_TYPE == "Flowers" || COLLECTION_TYPE == "EggsOne")
		{
			GameState.Set_Coin_Regeneration_Index();
		}
		else if (COLLECTION_TYPE == "Bells" || COLLECTION_TYPE == "Bears" || COLLECTION_TYPE == "ChocoBunny")
		{
			GameState.Set_Current_Barrier_Duration_Index();
		}
		else if (COLLECTION_TYPE == "Santa Suit" || COLLECTION_TYPE == "Bracelets" || COLLECTION_TYPE == "Tulips")
		{
			GameState.Set_Current_Special_Coin_Value_Index();
		}
		else if (COLLECTION_TYPE == "Christmas Trees" || COLLECTION_TYPE == "Hearts" || COLLECTION_TYPE == "Basket")
		{
			GameState.Set_Current_Drop_Frequency_Index();
		}
		else if (COLLECTION_TYPE == "Wreaths" || COLLECTION_TYPE == "Roses" || COLLECTION_TYPE == "EasterBunny")
		{
			GameState.Set_Current_Chance_To_Save_Index();
		}
		else if (COLLECTION_TYPE == "Stars" || COLLECTION_TYPE == "Chocolates" || COLLECTION_TYPE == "EggsTwo")
		{
			GameState.Set_Current_Coin_Regeneration_Index();
		}
		else if (COLLECTION_TYPE == "Presents" || COLLECTION_TYPE == "Rings" || COLLECTION_TYPE == "ChocoBell")
		{
			GameState.Set_Current_Coin_Shower_Index();
		}
		else if (COLLECTION_TYPE == "Ornaments" || COLLECTION_TYPE == "Candies" || COLLECTION_TYPE == "EasterHat")
		{
			GameState.Set_Current_XP_Bonus_Value();
		}
		else if (COLLECTION_TYPE == "Sugar Cookies" || COLLECTION_TYPE == "Chicks")
		{
			GameState.Set_Giant_Coin_Prize_Bonus_Value();
		}
	}

	/// <summary>
	/// Fills the pref key, the bonus text and the sell text from the event type and the collection
	/// type. TRINKET_VALUE is put into the sell text at this point, so changing it later does not
	/// update the message. If neither match, all three fields keep their earlier values.
	/// </summary>
	public virtual void Set_Messages()
	{
		// The game_type check picks which set of type names is valid. A Valentines type name in a
		// Christmas game, for example, falls through and sets nothing.
		if (GameState.game_type == "Christmas")
		{
			if (COLLECTION_TYPE == "Figurines")
			{
				m_bonus_pref_string = "figs_cbonus";
				m_bonus_message = "Coins regenerate faster.\nHigher tiers give even faster\nregeneration.";
				m_sell_message = "Sell Figurine for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Bells")
			{
				m_bonus_pref_string = "bells_cbonus";
				m_bonus_message = "Coin Walls stay up longer.\nHigher tiers make Coin Walls\nstay up even longer.";
				m_sell_message = "Sell Bell for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Santa Suit")
			{
				m_bonus_pref_string = "suit_cbonus";
				m_bonus_message = "Get extra Coins whenever\na Special Coin drops.  Higher tiers\ngive even more Coins.";
				m_sell_message = "Sell Santa Suit for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Christmas Trees")
			{
				m_bonus_pref_string = "trees_cbonus";
				m_bonus_message = "Special Coins and Prizes appear\nmore often.  Higher tiers make\nthem appear even more often.";
				m_sell_message = "Sell Christmas Tree for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Wreaths")
			{
				m_bonus_pref_string = "wreaths_cbonus";
				m_bonus_message = "You get the Prizes that fall off\nthe sides.  Higher tiers give a\nchance to save Special Coins too.";
				m_sell_message = "Sell Wreath for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Stars")
			{
				m_bonus_pref_string = "stars_cbonus";
				m_bonus_message = "Increase Coin regeneration\nlimit.  Higher tiers increase the\nlimit even more.";
				m_sell_message = "Sell Star for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Presents")
			{
				m_bonus_pref_string = "presents_cbonus";
				m_bonus_message = "Increase Coin Shower Coins.\nHigher tiers will increase the\nCoins even more.";
				m_sell_message = "Sell Present for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Ornaments")
			{
				m_bonus_pref_string = "orns_cbonus";
				m_bonus_message = "Special Coins and Prizes give more XP.";
				m_sell_message = "Sell Ornament for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Sugar Cookies")
			{
				m_bonus_pref_string = "sugck_cbonus";
				m_bonus_message = "A new prize will appear whenever you\ncollect a Giant Coin. Higher tiers make\nthe prize start closer to you.";
				m_sell_message = "Sell Sugar Cookie for " + TRINKET_VALUE + " Coins.";
			}
		}
		else if (GameState.game_type == "Valentines")
		{
			if (COLLECTION_TYPE == "Flowers")
			{
				m_bonus_pref_string = "flowers_cbonus";
				m_bonus_message = "Coins regenerate faster.\nHigher tiers give even faster\nregeneration.";
				m_sell_message = "Sell Flowers for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Bears")
			{
				m_bonus_pref_string = "bears_cbonus";
				m_bonus_message = "Coin Walls stay up longer.\nHigher tiers make Coin Walls\nstay up even longer.";
				m_sell_message = "Sell Bear for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Bracelets")
			{
				m_bonus_pref_string = "bracelets_cbonus";
				m_bonus_message = "Get extra Coins whenever\na Special Coin drops.  Higher tiers\ngive even more Coins.";
				m_sell_message = "Sell Bracelet for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Hearts")
			{
				m_bonus_pref_string = "hearts_cbonus";
				m_bonus_message = "Special Coins and Prizes appear\nmore often.  Higher tiers make\nthem appear even more often.";
				m_sell_message = "Sell Heart for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Roses")
			{
				m_bonus_pref_string = "roses_cbonus";
				m_bonus_message = "You get the Prizes that fall off\nthe sides.  Higher tiers give a\nchance to save Special Coins too!";
				m_sell_message = "Sell Rose for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Chocolates")
			{
				m_bonus_pref_string = "chocolates_cbonus";
				m_bonus_message = "Increase Coin regeneration\nlimit.  Higher tiers increase the\nlimit even more.";
				m_sell_message = "Sell Chocolate for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Rings")
			{
				m_bonus_pref_string = "rings_cbonus";
				m_bonus_message = "Increase Coin Shower Coins.\nHigher tiers will increase the\nCoins even more.";
				m_sell_message = "Sell Ring for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Candies")
			{
				m_bonus_pref_string = "candies_cbonus";
				m_bonus_message = "Special Coins and Prizes give more XP.";
				m_sell_message = "Sell Candy for " + TRINKET_VALUE + " Coins.";
			}
		}
		else if (GameState.game_type == "Easter")
		{
			if (COLLECTION_TYPE == "EggsOne")
			{
				m_bonus_pref_string = "eggsone_cbonus";
				m_bonus_message = "Coins regenerate faster.\nHigher tiers give even faster\nregeneration.";
				m_sell_message = "Sell Egg for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "ChocoBunny")
			{
				m_bonus_pref_string = "chocobunny_cbonus";
				m_bonus_message = "Coin Walls stay up longer.\nHigher tiers make Coin Walls\nstay up even longer.";
				m_sell_message = "Sell Chocolate Bunny for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Tulips")
			{
				m_bonus_pref_string = "tulips_cbonus";
				m_bonus_message = "Get extra Coins whenever\na Special Coin drops.  Higher tiers\ngive even more Coins.";
				m_sell_message = "Sell Tulip for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Basket")
			{
				m_bonus_pref_string = "basket_cbonus";
				m_bonus_message = "Special Coins and Prizes appear\nmore often.  Higher tiers make\nthem appear even more often.";
				m_sell_message = "Sell Basket for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "EasterBunny")
			{
				m_bonus_pref_string = "easterbunny_cbonus";
				m_bonus_message = "You get the Prizes that fall off\nthe sides.  Higher tiers give a\nchance to save Special Coins too.";
				m_sell_message = "Sell Easter Bunny for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "EggsTwo")
			{
				m_bonus_pref_string = "eggstwo_cbonus";
				m_bonus_message = "Increase Coin regeneration\nlimit.  Higher tiers increase the\nlimit even more.";
				m_sell_message = "Sell Egg for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "ChocoBell")
			{
				m_bonus_pref_string = "chocobell_cbonus";
				m_bonus_message = "Increase Coin Shower Coins.\nHigher tiers will increase the\nCoins even more.";
				m_sell_message = "Sell Chocolate Bell for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "EasterHat")
			{
				m_bonus_pref_string = "easterhat_cbonus";
				m_bonus_message = "Special Coins and Prizes give more XP.";
				m_sell_message = "Sell Easter Hat for " + TRINKET_VALUE + " Coins.";
			}
			else if (COLLECTION_TYPE == "Chicks")
			{
				m_bonus_pref_string = "chicks_cbonus";
				m_bonus_message = "A new prize will appear whenever you\ncollect a Giant Coin. Higher tiers make\nthe prize start closer to you.";
				m_sell_message = "Sell Chick for " + TRINKET_VALUE + " Coins.";
			}
		}
	}

	public virtual void Main()
	{
	}
}
