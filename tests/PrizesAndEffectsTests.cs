// Prizes and collections, saving and restoring, machine effects and tutorials, played from the console.
using System.Linq;
using UnityEngine;
using Xunit;

public class PrizesAndEffectsTests
{
	// Special coins left on the playfield last time: type, x, z.
	static void Saved_Coins(string machine, params (int type, float x, float z)[] coins)
	{
		// Sets the machine's _not_a_fresh_install flag to 1 along with the coins, which
		// Saved_Prizes does not do. Each coin i then gets three keys ending in i, for i from 0 to
		// the saved count minus 1. Only type, x and z are stored, with no height.
		PlayerPrefs.SetInt(machine + "_not_a_fresh_install", 1);
		PlayerPrefs.SetInt(machine + "_sp_coins_saved", coins.Length);
		for (int i = 0; i < coins.Length; i++)
		{
			PlayerPrefs.SetInt(machine + "_s_sp_coin_type" + i, coins[i].type);
			PlayerPrefs.SetFloat(machine + "_s_sp_coin_x" + i, coins[i].x);
			PlayerPrefs.SetFloat(machine + "_s_sp_coin_z" + i, coins[i].z);
		}
	}

	// Prizes (first member of a collection) left on the playfield last time: collection, x, y, at z -0.6.
	static void Saved_Prizes(string machine, params (int set, float x, float y)[] prizes)
	{
		// Writes the count first, then four keys ending in i for each prize i. z is the same -0.6
		// for every prize, so only the collection, x and y vary.
		PlayerPrefs.SetInt(machine + "_trinks_saved", prizes.Length);
		for (int i = 0; i < prizes.Length; i++)
		{
			PlayerPrefs.SetInt(machine + "_s_trink_set" + i, prizes[i].set);
			PlayerPrefs.SetFloat(machine + "_s_trink_pos_x" + i, prizes[i].x);
			PlayerPrefs.SetFloat(machine + "_s_trink_pos_y" + i, prizes[i].y);
			PlayerPrefs.SetFloat(machine + "_s_trink_pos_z" + i, -0.6f);
		}
	}

	/// <summary>
	/// Reads only the first four characters, one digit per member of collection 0. counts[n] - '0'
	/// turns each character into its number, so "0111" stores 0 under _collectable00 and 1 under
	/// _collectable01 to _collectable03. A string shorter than four characters throws.
	/// </summary>
	static void Counts(string machine, string counts)
	{
		for (int n = 0; n < 4; n++) PlayerPrefs.SetInt(machine + "_collectable0" + n, counts[n] - '0');
	}

	static bool On(string name) => GameObject.Find(name);

	[Theory]
	[InlineData("Christmas", "Stars", "Sell Star for 10 Coins.", "stars_cbonus")]
	[InlineData("Valentines", "Flowers", "Sell Flowers for 10 Coins.", "flowers_cbonus")]
	[InlineData("Easter", "EggsOne", "Sell Egg for 10 Coins.", "eggsone_cbonus")]
	public void a_collected_prize_completes_a_tier_and_selling_it_locks_the_tier_again(string machine, string set, string sell, string bonus)
	{
		Play.Start(machine, () => Counts(machine, "0111"));
		Collection collection = GameObject.Find("Collection_" + set).GetComponent<Collection>();
		Play.Run("tap Button_Continue", "wait 1");
		// With counts 0111 the first member is the only one at zero. Dropping its prize into the
		// pan takes it to 1, so every member is now at least 1 and tier 1 opens.
		string seen = Play.Run($"enter Pan Prize_{set}_1(Clone)", "wait 1.5", "show");
		Assert.Contains("Text_Unlocked: Tier 1 of 6 unlocked!", seen);
		Assert.Contains($"Count_{set}_1: x1", seen);
		Assert.Contains("sound: collection_unlocked", Play.Run("wait 2"));
		Assert.Equal((1, 1, "Tier_1"), (PlayerPrefs.GetInt(bonus), collection.Get_Tier(), collection.OBJ_LOCK.renderer.material.mainTexture.name));

		seen = Play.Run($"tap Count_{set}_1", "show");
		Assert.Contains("Text_Trade_Message: " + sell, seen);
		Assert.Contains("Text_Selling_Will_Lock: Selling will lock this bonus!", seen);
		int coins = GameState.player_coins;
		seen = Play.Run("tap Button_Sell", "wait 1", "show");
		Assert.Contains("sound: sell", seen);
		Assert.Contains("sound: collection_relocked", seen);
		Assert.Contains($"Count_{set}_1: x0", seen);
		// Selling adds 10 coins and takes the first count back to 0. The lowest count, the saved
		// bonus and the tier therefore all fall to 0, and the lock shows its Lock texture again.
		Assert.Equal((coins + 10, 0, 0, "Lock"), (GameState.player_coins, PlayerPrefs.GetInt(bonus), collection.Get_Tier(), collection.OBJ_LOCK.renderer.material.mainTexture.name));

		Assert.Contains("Text_Bonus_Message: ", Play.Run($"tap Lock_{set}", "show"));
		Transform list = GameState.collections_manager_script.transform;
		float top = list.localPosition.y;
		Play.Run($"swipe Count_{set}_2 0 300");
		Assert.True(list.localPosition.y > top + 0.3f);
		Play.Run("tap Button_Prizes_Back");
		Assert.Equal(0f, Camera.main.transform.position.x);
	}

	[Theory]
	[InlineData("Christmas", "Stars")]
	[InlineData("Valentines", "Flowers")]
	[InlineData("Easter", "EggsOne")]
	public void special_coins_and_prizes_saved_on_pause_come_back_on_the_next_start(string machine, string set)
	{
		// No machine is named, so the start comes up on the selection screen. Both IAB flags at 1
		// leave Valentines and Easter open to play.
		Play.Start(prefs: () =>
		{
			PlayerPrefs.SetString("last_game_played", machine);
			PlayerPrefs.SetInt("IAB_valentine", 1);
			PlayerPrefs.SetInt("IAB_easter", 1);
		});
		Play.Run($"tap {machine}PlayButton", "wait 1", "tap Button_Continue", "wait 1");
		// The pusher moved them (no physics here).
		GameObject.Find("Coin_Gift(Clone)").transform.position = new Vector3(0.3f, 0.17f, -1.5f);
		// Both positions are set after the machine starts and before the pause, so the pause must
		// save these moved positions rather than the spawn positions.
		GameObject.Find($"Prize_{set}_1(Clone)").transform.position = new Vector3(-0.2f, 0.25f, -1.2f);
		Play.Run("pause", "resume", "tap Button_Menu", "tap Button_Change_Game", "wait 1");
		Assert.Equal("GameSelection", Application.loadedLevelName);

		string start = Play.Run($"tap {machine}PlayButton", "wait 1");
		// The absence of this log line shows that the saved pieces were restored instead of a
		// fresh set being spawned.
		Assert.DoesNotContain("Spawning new objects.", start);
		Assert.Equal(new Vector3(0.3f, 0.17f, -1.5f), GameObject.Find("Coin_Gift(Clone)").transform.position);
		Assert.Equal(new Vector3(-0.2f, 0.25f, -1.2f), GameObject.Find($"Prize_{set}_1(Clone)").transform.position);
		Assert.True(On("Coin_Giant_Drop(Clone)"));
	}

	[Fact]
	public void walls_rise_and_drop_a_giant_coin_shakes_the_machine_and_a_shower_brings_coins()
	{
		Play.Start("Christmas", () => Saved_Coins("Christmas", (3, -0.5f, -1f), (2, 0.5f, -1f), (1, 0f, -1f)));
		Play.Run("tap Button_Continue", "wait 1");
		string seen = Play.Run("enter Pan Coin_Walls(Clone)", "wait 3", "show");
		Assert.Contains("sound: barriers", seen);
		Assert.Contains("Hole_Filler_Left", seen);

		string heard = Play.Run("enter Pan Coin_Giant_Drop(Clone)", "wait 1.5", "land Coin_Giant(Clone) MBP_Floor", "wait 1");
		// Only vibrate lines and lines naming giant or clanging are kept. This checks the order of
		// those four events while ignoring any other sounds in between.
		Assert.Equal(new[] { "sound: giant_coin_falling", "vibrate", "sound: giant_coin_landing", "sound: many_coins_clanging" },
			heard.Split('\n').Where(l => l.StartsWith("vibrate") || l.Contains("giant") || l.Contains("clanging")).Select(l => l.Trim()));
		Assert.Equal(new Vector3(45f, 0f, 0f), Camera.main.transform.eulerAngles);

		int coins = GameState.spawner_script.Get_Total_Coins();
		Assert.Contains("Coin Shower!", Play.Run("enter Pan Coin_Shower(Clone)", "wait 2", "show"));
		// The shower coin itself leaves the count and eight coins arrive, so a count of 50 before
		// reads 57 after. Eight is the tier 0 amount in the shower theory below.
		Assert.Equal(coins - 1 + 8, GameState.spawner_script.Get_Total_Coins());

		seen = Play.Run("wait 17", "show");
		Assert.Contains("sound: barriers", seen);
		Assert.DoesNotContain("Hole_Filler", seen);
	}

	[Fact]
	public void the_single_drop_tip_pauses_the_game_until_a_tap()
	{
		Play.Start("Valentines");
		Play.Run("tap Button_Continue", "wait 1");
		for (int i = 0; i < 4; i++) Play.Run("tap Coin_Drop_Area", "wait 4");
		Assert.Equal(0, PlayerPrefs.GetInt("Valentines_got_single-drop_tip_once"));
		Assert.Contains("Tap quickly to drop", Play.Run("tap Coin_Drop_Area", "wait 1", "show"));
		float time = Time.time;
		Play.Run("wait 3");
		// With timeScale at 0, Time.time stops advancing, so three seconds of waiting leave it
		// unchanged.
		Assert.Equal((0f, time), (Time.timeScale, Time.time));
		Assert.DoesNotContain("Tap quickly to drop", Play.Run("tap Prompt_Try_Tapping_Text", "wait 0.1", "show"));
		Assert.True(Time.time > time);
		Assert.Equal(1, PlayerPrefs.GetInt("Valentines_got_single-drop_tip_once"));
	}

	// Selling the first Star with the other three counts at 1 (tier and warning follow the lowest count, at most 6).
	[Theory]
	[InlineData("0111", 0, false, "sound: cant_sell", 0, 0)]
	[InlineData("1111", 1, true, "sound: collection_relocked", 10, 0)]
	[InlineData("2111", 1, false, "sound: sell", 10, 1)]
	[InlineData("8888", 6, false, "sound: sell", 10, 6)]
	public void Selling_sets_the_tier_from_the_lowest_count(string counts, int tier, bool warned, string sound, int gain, int new_tier)
	{
		// The saved bonus is set to the tier the counts imply, so each row starts from an agreeing
		// state. For 0111 there is nothing to sell. For 1111 the tier falls from 1 to 0 and the
		// view warns. For 2111 every count stays at 1 or more. For 8888 the tier is held at 6
		// before and after, since 7888 still has a lowest count above 6.
		Play.Start("Christmas", () => { Counts("Christmas", counts); PlayerPrefs.SetInt("stars_cbonus", tier); });
		Play.Run("tap Button_Continue", "wait 1", "tap Button_Prizes");
		Assert.Equal(warned, Play.Run("tap Count_Stars_1", "show").Contains("Selling will lock this bonus!"));
		int coins = GameState.player_coins;
		Assert.Contains(sound, Play.Run("tap Button_Sell", "wait 1"));
		Assert.Equal((coins + gain, new_tier), (GameState.player_coins, PlayerPrefs.GetInt("stars_cbonus")));
		// The shown count is the first digit minus one, floored at zero: '0' gives x0 because the
		// sale failed, and '8' gives x7.
		Assert.Equal("x" + System.Math.Max(0, counts[0] - '1'), Play.Text("Count_Stars_1"));
	}

	[Fact]
	public void Easter_on_a_tall_screen_without_ads_raises_the_sell_area_to_its_own_height()
	{
		Play.Start("Easter", () => { Screen.height = 854; GameState.should_show_ads = false; Counts("Easter", "1111"); });
		Play.Run("tap Button_Continue", "wait 1", "tap Button_Prizes", "tap Count_EggsOne_1");
		// The expected y is compared exactly, with no tolerance, so any change in how the sell
		// area is placed for this screen height shows here.
		Assert.Equal(-0.1710334f, GameState.collections_manager_script.OBJ_SELECTED_BACKGROUND.transform.localPosition.y);
	}

	[Fact]
	public void Loading_drops_pieces_out_of_bounds_and_stops_at_an_unknown_prize()
	{
		Play.Start("Christmas", () =>
		{
			// Of the three coins only the one at x 1.2 and z -1 stays. The coins at x 1.5 and at z
			// 2 lie out of bounds.
			Saved_Coins("Christmas", (1, 1.2f, -1f), (3, 1.5f, -1f), (4, 0f, 2f));
			// Prizes load in order. Collection 0 at x 0 loads, and collection 1 at x 1.2 is
			// dropped as out of bounds. The unknown collection 12 ends the load, so collection 2
			// after it is never read.
			Saved_Prizes("Christmas", (0, 0f, 0.3f), (1, 1.2f, 0.3f), (12, 0f, 0.3f), (2, 0f, 0.3f));
		});
		Assert.Equal((true, false, false), (On("Coin_Shower(Clone)"), On("Coin_Walls(Clone)"), On("Coin_Silver(Clone)")));
		Assert.Equal((true, false, false), (On("Prize_Stars_1(Clone)"), On("Prize_Christmas_Trees_1(Clone)"), On("Prize_Bells_1(Clone)")));
		Assert.Equal(1, GameState.collections_manager_script.a_indices_trinkets_in_play_area.length);
		Play.Run("pause");
		// The pause saves only what survived the load: one coin and one prize.
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("Christmas_sp_coins_saved"), PlayerPrefs.GetInt("Christmas_trinks_saved")));
	}

	[Fact]
	public void The_plow_saves_special_coins_when_it_reaches_the_back()
	{
		Play.Start("Christmas");
		Transform plow = GameObject.Find("Plow").transform;
		Play.Run("wait 1");
		Assert.True(plow.position.z < 1.6f);
		GameObject.Find("Coin_Gift(Clone)").transform.position = new Vector3(0.2f, 0.17f, -0.7f);
		while (plow.position.z < 1.61f) Play.Run("wait 0.03");
		Assert.Equal((0.2f, -0.7f), (PlayerPrefs.GetFloat("Christmas_s_sp_coin_x0"), PlayerPrefs.GetFloat("Christmas_s_sp_coin_z0")));
		float back = plow.position.z;
		Play.Run("wait 0.03");
		Assert.Equal(back, plow.position.z);
	}

	// The dropped coin is a plain or a boxed gold coin; land acts on the newest of each name (the other one lies there from the start).
	[Fact]
	public void A_dropped_coin_sounds_once_when_it_lands_on_the_floor_or_plow()
	{
		Play.Start("Christmas");
		Play.Run("tap Button_Continue", "wait 1", "tap Coin_Drop_Area");
		string[] coins = { "Coin_Gold(Clone)", "Coin_Gold_Box(Clone)" };
		Assert.DoesNotContain("sound:", Play.Run(coins.Select(c => $"land {c} Coin_Gift(Clone)").ToArray()));
		// Across both coin names, exactly one new_coin_landing_ sound plays on the plow. The floor
		// landing that follows stays silent.
		Assert.Single(Play.Run(coins.Select(c => $"land {c} Plow").ToArray()).Split('\n'), l => l.StartsWith("sound: new_coin_landing_"));
		Assert.DoesNotContain("sound:", Play.Run(coins.Select(c => $"land {c} MBP_Floor").ToArray()));
	}

	[Fact]
	public void Gold_coin_friction_follows_the_coin_count()
	{
		Play.Start("Christmas");
		Play.Run("tap Button_Continue", "wait 1");
		Collider collider = GameObject.Find("Coin_Gold(Clone)").collider;
		for (int i = 0; i < 3; i++) Play.Run("tap Coin_Drop_Area", "tap Coin_Drop_Area", "tap Coin_Drop_Area", "tap Coin_Drop_Area", "wait 4");
		Assert.Equal((58, 0.15f), (GameState.spawner_script.Get_Total_Coins(), collider.material.dynamicFriction));
		for (int i = 0; i < 4; i++) Play.Run("enter Pan Coin_Gold_Box(Clone)", "wait 1.5");
		// Four box coins entering the pan take the count from 58 to 54, and the friction rises
		// from 0.15 to 0.2. The switch therefore lies between those two counts.
		Assert.Equal((54, 0.2f), (GameState.spawner_script.Get_Total_Coins(), collider.material.dynamicFriction));
	}

	[Theory]
	[InlineData(0, 8)]
	[InlineData(3, 12)]
	public void A_coin_shower_brings_more_coins_at_higher_present_tiers(int tier, int shower)
	{
		Play.Start("Christmas", () => { Saved_Coins("Christmas", (1, 0f, -1f)); PlayerPrefs.SetInt("presents_cbonus", tier); });
		int coins = GameState.spawner_script.Get_Total_Coins();
		Play.Run("tap Button_Continue", "enter Pan Coin_Shower(Clone)", "wait 3");
		// The shower coin leaves the count and the tier's amount arrives: 8 at tier 0, 12 at tier
		// 3.
		Assert.Equal(coins - 1 + shower, GameState.spawner_script.Get_Total_Coins());
	}

	// Coins fall into the pan together in combos of a size; each combo ends after a second.
	[Theory]
	[InlineData(3, 3, false, "Prompt_Double_Triple", true)]
	[InlineData(3, 2, false, "Prompt_Double_Triple", false)]
	[InlineData(4, 1, false, "Prompt_Coin_Attack", true)]
	[InlineData(4, 1, true, "Prompt_Coin_Attack", false)]
	public void Combo_tips_show_once_when_due(int size, int combos, bool seen_before, string prompt, bool shown)
	{
		// Three combos of three bring the double and triple tip, and two combos are not enough. A
		// single combo of four brings the coin attack tip unless its once flag was already set.
		Play.Start("Easter", () => PlayerPrefs.SetInt("Easter_got_coin-attack_once", seen_before ? 1 : 0));
		Play.Run("tap Button_Continue", "wait 1");
		for (int c = 0; c < combos; c++)
		{
			for (int i = 0; i < size; i++) Play.Run("enter Pan Coin_Gold_Box(Clone)");
			Play.Run("wait 1.5");
		}
		Assert.Equal(shown, Play.Run("show").Contains(prompt + "_Text"));
		// A shown tip pauses the game at timeScale 0; otherwise timeScale is the normal unpaused
		// speed.
		Assert.Equal(shown ? 0f : GameState.unpaused_game_speed, Time.timeScale);
	}
}
