/*
 * The tests load one machine through Play.Start, with the pairs given to Start written into the
 * in-memory PlayerPrefs before any scene loads. They play it with console commands through
 * Play.Run, then read back on-screen texts, saved prefs and the static GameState and Progression
 * values. Clock skips the scenes and builds a lone TimeScript to test offline minutes and coin
 * regeneration directly. Every test resets and reuses the same static state, so the tests depend
 * on Play's assembly attribute that runs them one at a time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The machine: start and welcome, dropping coins, pan and gutters, levels, coin regeneration.
public class MachineTests
{
	// Starts a machine with these saved ints.
	static void Start(string machine, params (string key, int value)[] prefs) =>
		Play.Start(machine, () =>
		{
			// This runs inside Play.Start after PlayerPrefs.DeleteAll and before Phone.Start, so
			// the machine reads these ints on its first load.
			foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		});

	/// <summary>
	/// The assertions treat x = -7 as the welcome screen in view and x = 0 as the machine, which
	/// the camera reaches after Continue.
	/// </summary>
	static float CameraX => Camera.main.transform.position.x;
	/// <summary>
	/// Tests only compare this count before and after an action, so pieces already seeded into the
	/// machine don't matter.
	/// </summary>
	static int Pieces => GameState.spawner_script.Get_Total_Coins();
	/// <summary>
	/// Four dots are lit at rest; each dropped coin puts one out, so 0 means no drop is left until
	/// they return.
	/// </summary>
	static int Dots => GameState.game_script.A_COIN_DOT_RENDERERS.Count(dot => dot.enabled);

	[Fact]
	public void fresh_install_welcomes_with_income_rules_and_seeds_the_machine()
	{
		Start("Christmas");
		Assert.Equal(-7f, CameraX);
		// A fresh install starts with 40 coins, which is already the first tier's regeneration
		// limit, so the welcome screen reports no offline gain.
		Assert.Equal("You already have\nmore coins than the Coin\nRegeneration Limit.", Play.Text("Text_Coins_Gained"));
		Assert.Equal(("9 Minutes", "30 Seconds", "40 Coins"), (Play.Text("Text_Offline_Rate"), Play.Text("Text_Online_Rate"), Play.Text("Text_Coin_Income_Rules_2")));
		Play.Run("swipe Button_Continue 160 120"); // held over Continue, then off to Why: both go back to black
		Assert.All(new[] { "Button_Continue", "Button_Why" }, button => Assert.Equal(Color.black, GameObject.Find(button).renderer.material.color));
		Assert.Contains("Prompt_Why_Text", Play.Run("tap Button_Why", "show"));
		Play.Run("tap Button_Continue");
		Assert.Equal(0f, CameraX);
		Assert.Equal("40", Play.Text("Text_Total_Coins"));
		// A fresh install seeds a gift coin, a giant drop coin and a star prize; the saved counts
		// below are 2 special coins and 1 prize.
		Assert.True(GameObject.Find("Coin_Gift(Clone)") && GameObject.Find("Coin_Giant_Drop(Clone)") && GameObject.Find("Prize_Stars_1(Clone)"));
		Assert.Equal((2, 1), (PlayerPrefs.GetInt("Christmas_sp_coins_saved"), PlayerPrefs.GetInt("Christmas_trinks_saved")));
	}

	[Theory]
	[InlineData("Christmas", "figs_cbonus", 40)]
	[InlineData("Valentines", "flowers_cbonus", 125)]
	[InlineData("Easter", "eggsone_cbonus", 200)]
	public void Each_machine_loads_its_regeneration_tier_and_starts_with_its_own_coins(string machine, string tier_key, int coins)
	{
		// Tier 3 gives the same rates, 6 minutes offline and 23 seconds online, on every machine,
		// while each machine keeps its own starting coins: 40, 125 and 200.
		Start(machine, (tier_key, 3));
		Assert.Equal(("6 Minutes", "23 Seconds"), (Play.Text("Text_Offline_Rate"), Play.Text("Text_Online_Rate")));
		Assert.Equal(coins.ToString(), Play.Text("Text_Total_Coins"));
		Assert.Equal(coins, PlayerPrefs.GetInt(machine + "_total_coins"));
	}

	[Fact]
	public void each_tap_on_the_drop_area_drops_a_coin_until_the_four_dots_are_used()
	{
		Start("Christmas");
		Play.Run("tap Button_Continue");
		int pieces = Pieces;
		// The wait of 0.1 seconds runs three frames after the last tap, so all four drops count:
		// 40 - 4 = 36 coins and no dots lit.
		Play.Run("tap Coin_Drop_Area", "tap Coin_Drop_Area", "tap Coin_Drop_Area", "tap Coin_Drop_Area", "wait 0.1");
		Assert.Equal((pieces + 4, "36", 0), (Pieces, Play.Text("Text_Total_Coins"), Dots));
		// A fifth tap with every dot out plays a sound but drops nothing and costs nothing.
		Assert.Contains("sound: max_coins_placed", Play.Run("tap Coin_Drop_Area"));
		Assert.Equal((pieces + 4, "36"), (Pieces, Play.Text("Text_Total_Coins")));
		// Two seconds are waited so that the saved total matches the 36 shown.
		Play.Run("wait 2");
		Assert.Equal(36, PlayerPrefs.GetInt("Christmas_total_coins"));
	}

	[Fact]
	public void The_dots_come_back_after_four_seconds_and_allow_drops_again()
	{
		Start("Christmas");
		// Four taps use up the dots; 4.2 seconds is just past the four-second return.
		Play.Run("tap Button_Continue", "tap Coin_Drop_Area", "tap Coin_Drop_Area", "tap Coin_Drop_Area", "tap Coin_Drop_Area", "wait 4.2");
		Assert.Equal(4, Dots);
		Play.Run("tap Coin_Drop_Area", "wait 0.1");
		// One more drop takes the total to 40 - 4 - 1 = 35 and puts out one of the four dots.
		Assert.Equal(("35", 3), (Play.Text("Text_Total_Coins"), Dots));
	}

	[Fact]
	public void With_no_coins_a_tap_drops_nothing_and_the_shop_arrows_flash()
	{
		Start("Easter", ("Easter_total_coins", 0));
		Play.Run("tap Button_Continue");
		int pieces = Pieces;
		// Easter starts here with 0 saved coins, so the tap only shows the arrows toward the shop.
		Assert.Contains("No_Coins_Arrow", Play.Run("tap Coin_Drop_Area", "show"));
		Assert.Equal((pieces, "0", 4), (Pieces, Play.Text("Text_Total_Coins"), Dots));
		// The arrows are gone one second later.
		Assert.DoesNotContain("No_Coins_Arrow", Play.Run("wait 1", "show"));
	}

	[Fact]
	public void coins_in_the_pan_pay_with_combos_and_coins_in_the_gutter_are_lost()
	{
		Start("Christmas");
		Play.Run("tap Button_Continue");
		// Two gold coins in the pan pay 40 + 2 = 42 coins and 2 of the 50 XP needed; the second in
		// a row brings the Double! message.
		string seen = Play.Run("enter Pan Coin_Gold(Clone)", "enter Pan Coin_Gold(Clone)", "show");
		Assert.Contains("text Message_Bonus_2: Double!", seen);
		Assert.Equal(("42", "2/50"), (Play.Text("Text_Total_Coins"), Play.Text("Text_XP")));
		Assert.Contains("sound: coin_side_drop", Play.Run("enter Gutter_Left Coin_Gold(Clone)"));
		Play.Run("wait 2");
		// A coin in the gutter only plays its sound: after two seconds the coins and XP are still
		// 42 and 2.
		Assert.Equal(("42", "2/50"), (Play.Text("Text_Total_Coins"), Play.Text("Text_XP")));
		Assert.Equal(42, PlayerPrefs.GetInt("Christmas_total_coins"));
	}

	// A saved special coin of each type falls into the pan: its message, the coins and XP it pays, the pieces its effect adds.
	[Theory]
	[InlineData(1, "Coin_Shower", "Message_Coin_Shower", 1, 5, 7)]
	[InlineData(2, "Coin_Giant_Drop", "Message_Giant_Coin", 1, 5, 0)]
	[InlineData(3, "Coin_Walls", "Message_Coin_Walls", 1, 5, -1)]
	[InlineData(4, "Coin_Silver", "Message_Silver_Coin", 2, 3, -1)]
	[InlineData(6, "Coin_XP_15", "Message_Bonus_XP", 2, 20, -1)]
	[InlineData(9, "Coin_Giant", "Message_Silver_Coin", 5, 5, -1)]
	[InlineData(10, "Coin_Gift", "Message_Gift", 2, 5, 3)]
	public void Special_coins_in_the_pan_do_their_effects(int type, string coin, string message, int coins, int xp, int pieces)
	{
		// Marking the install as not fresh prevents the seeded coins, so the one saved special
		// coin, of the given type, is the coin entered.
		Start("Christmas", ("Christmas_not_a_fresh_install", 1), ("Christmas_sp_coins_saved", 1), ("Christmas_s_sp_coin_type0", type));
		Play.Run("tap Button_Continue");
		int before = Pieces;
		Assert.Contains("text " + message, Play.Run("enter Pan " + coin + "(Clone)", "show"));
		Play.Run("wait 2");
		// A pieces value of -1 means the effect adds nothing and only the fallen coin is gone; the
		// shower (type 1), for example, adds 7.
		Assert.Equal((40 + coins, xp, before + pieces), (GameState.player_coins, (int)Progression.current_xp, Pieces));
		// Only the walls coin, type 3, puts up Hole_Filler_Left.
		Assert.Equal(type == 3, (bool)GameObject.Find("Hole_Filler_Left"));
	}

	// Three coins then one fill the bonus count (40 before the first prize); the saved drop counter picks a special coin or a prize.
	[Theory]
	[InlineData(1, "sound: create_special_coin", 2)]
	[InlineData(2, "sound: new_prize_appears", 0)]
	public void The_bonus_count_brings_a_special_coin_or_a_prize(int counter, string sound, int next_counter)
	{
		Start("Christmas", ("Christmas_special_drop_counter", counter));
		Play.Run("tap Button_Continue", "wait 1");
		// The pauses of 1.5 seconds come after the third and fourth coins, matching the
		// three-then-one pattern in the comment above.
		string heard = Play.Run("enter Pan Coin_Gold(Clone)", "enter Pan Coin_Gold(Clone)", "enter Pan Coin_Gold(Clone)", "wait 1.5",
			"enter Pan Coin_Gold(Clone)", "wait 1.5");
		Assert.Contains(sound, heard);
		// The counter advances from 1 to 2 after a special coin and goes back from 2 to 0 after a
		// prize.
		Assert.Equal(next_counter, PlayerPrefs.GetInt("Christmas_special_drop_counter"));
	}

	// Seed 1 rolls 0.249: under the 45% chance of tier 6, over the 15% of tier 2; tier 1 never rolls. Prizes are saved from tier 1.
	[Theory]
	[InlineData("Coin_Gold(Clone)", 6, false)]
	[InlineData("Coin_Giant_Drop(Clone)", 1, false)]
	[InlineData("Coin_Giant_Drop(Clone)", 2, false)]
	[InlineData("Coin_Giant_Drop(Clone)", 6, true)]
	[InlineData("Prize_Stars_1(Clone)", 0, false)]
	[InlineData("Prize_Stars_1(Clone)", 1, true)]
	public void The_gutter_bonus_saves_special_coins_by_chance_and_prizes_always(string piece, int tier, bool saved)
	{
		Start("Christmas", ("wreaths_cbonus", tier));
		Play.Run("tap Button_Continue", "wait 1");
		// Seeded after the wait, so the frames of that second don't use up the roll the gutter
		// entry needs.
		UnityEngine.Random.InitState(1);
		string heard = Play.Run("enter Gutter_Right " + piece);
		// A saved piece shows as XP gained and a lost piece as a gutter sound, so exactly one of
		// the two assertions holds.
		Assert.Equal(saved, Progression.current_xp > 0);
		Assert.Equal(!saved, heard.Contains("sound: coin_side_drop") || heard.Contains("sound: gutter_prize"));
	}

	[Fact]
	public void a_level_up_shows_its_message_the_next_requirement_and_saves_the_XP()
	{
		// 165 XP is level 3, with 170 needed for the next level.
		Start("Christmas", ("Christmas_current_xp", 165));
		Play.Run("tap Button_Continue");
		Assert.Equal(("3", "165/170"), (Play.Text("Text_Level"), Play.Text("Text_XP")));
		// The giant drop coin pays 5 XP: 165 + 5 = 170 reaches level 4, whose requirement is 230.
		Assert.Contains("text Message_Level_Up: Level Up!", Play.Run("enter Pan Coin_Giant_Drop(Clone)", "wait 0.5", "show"));
		Assert.Equal(("4", "170/230"), (Play.Text("Text_Level"), Play.Text("Text_XP")));
		Assert.Equal(170, PlayerPrefs.GetInt("Christmas_current_xp"));
	}

	// One XP short of the next level; a gold coin in the pan levels up and brings the machine's bonus for that level:
	// something to see, and the pieces added (the coin that fell is one less).
	[Theory]
	[InlineData("Christmas", 49, "Hole_Filler_Left", -1)]
	[InlineData("Christmas", 109, null, 7)]
	[InlineData("Christmas", 169, "Coin_Giant(Clone)", 0)]
	[InlineData("Christmas", 229, "Coin_Silver(Clone)", -1)]
	[InlineData("Christmas", 345, "Message_Plus_1_Regen", -1)]
	[InlineData("Valentines", 49, null, 3)]
	[InlineData("Valentines", 109, "Coin_Giant(Clone)", 0)]
	[InlineData("Valentines", 169, null, 7)]
	[InlineData("Valentines", 229, "Hole_Filler_Left", -1)]
	[InlineData("Easter", 345, "Coin_Silver(Clone)", -1)]
	[InlineData("Easter", 464, "Message_Plus_1_Regen", -1)]
	public void Level_up_bonuses_come_in_each_machines_order(string machine, int xp, string shown, int pieces)
	{
		// Each XP value is one under a level threshold (49 under 50, 109 under 110, 169 under 170,
		// 229 under 230), so one gold coin levels up.
		Start(machine, (machine + "_current_xp", xp), (machine + "_not_a_fresh_install", 1));
		Play.Run("tap Button_Continue");
		int before = Pieces, limit = GameState.Get_Coin_Regen_Limit();
		// 4.5 seconds gives the level-up bonus time to appear before anything is counted.
		Play.Run("enter Pan Coin_Gold(Clone)", "wait 4.5");
		Assert.Equal(before + pieces, Pieces);
		if (shown != null) Assert.True(GameObject.Find(shown));
		// Only the Plus_1_Regen bonus raises the regeneration limit, and by exactly one.
		Assert.Equal(shown == "Message_Plus_1_Regen" ? limit + 1 : limit, GameState.Get_Coin_Regen_Limit());
	}

	[Fact]
	public void coins_come_back_offline_by_the_clock_and_online_by_the_timer()
	{
		// Logged off 30 minutes ago at 9 minutes a coin: 30 / 9 gives 3 whole coins, so 10 + 3 =
		// 13.
		Play.Start("Christmas", () => { PlayerPrefs.SetInt("Christmas_total_coins", 10); Play.Logoff("Christmas", 0, 0, 0, 30); });
		Assert.Equal("While you were offline\nyou gained 3 Coins.", Play.Text("Text_Coins_Gained"));
		Assert.Equal(13, PlayerPrefs.GetInt("Christmas_total_coins"));
		Play.Run("tap Button_Continue");
		Assert.Equal(("13", ":29"), (Play.Text("Text_Total_Coins"), Play.Text("Text_Regen_Timer")));
		// The online timer shows :29 and gives its coin after 29 seconds, making 14, which is
		// saved at once.
		Assert.Contains("sound: coin_regenerating", Play.Run("wait 29"));
		Assert.Equal(("14", 14), (Play.Text("Text_Total_Coins"), PlayerPrefs.GetInt("Christmas_total_coins")));
	}

	[Fact]
	public void Back_from_the_background_the_welcome_screen_shows_the_coins_gained()
	{
		Start("Valentines", ("Valentines_total_coins", 10));
		// In the background, the hour waited only moves the real-time clock; no frames run.
		Play.Run("tap Button_Continue", "pause", "wait 3600");
		// The logoff is written one hour back after the pause, so that this is the value the
		// resume reads.
		Play.Logoff("Valentines", 0, 0, 1, 0);
		Play.Run("resume", "wait 1.5");
		Assert.Equal(-7f, CameraX);
		// 10 saved coins plus 6 gained in the hour give the 16 that are saved.
		Assert.Equal("While you were offline\nyou gained 6 Coins.", Play.Text("Text_Coins_Gained"));
		Assert.Equal(16, PlayerPrefs.GetInt("Valentines_total_coins"));
	}

	[Fact]
	public void At_the_regeneration_limit_the_timer_adds_no_coin()
	{
		Start("Christmas");
		// At 40 coins, the first tier's limit, 30 seconds covers a full online interval, but the
		// timer adds nothing.
		Play.Run("tap Button_Continue", "wait 30");
		Assert.Equal(("40", 40), (Play.Text("Text_Total_Coins"), GameState.player_coins));
	}

	static TimeScript Clock(Action logoff)
	{
		// Clock sets up only what TimeScript reads: empty prefs, the Christmas machine and its
		// bonus indexes, and no extra limit.
		PlayerPrefs.DeleteAll();
		GameState.game_type = "Christmas";
		GameState.Set_All_Bonus_Indexes();
		Progression.extra_limit_increase = 0;
		// The logoff is written before the component is added, so the clock finds it already
		// saved.
		logoff?.Invoke();
		return new GameObject("Clock").AddComponent<TimeScript>();
	}

	[Theory]
	[InlineData(0, 0, 0, 20, 20)]
	[InlineData(0, 0, 1, -10, 50)]
	[InlineData(0, 1, -2, 0, 22 * 60)]
	[InlineData(0, 1, 1, 0, 24 * 60)]
	[InlineData(0, 2, 0, 0, 24 * 60)]
	[InlineData(1, 1, 0, 0, 24 * 60)]
	[InlineData(2, 0, 0, 0, 24 * 60)]
	[InlineData(-1, 0, 0, 0, 24 * 60)]
	public void Minutes_away_count_across_hours_and_days_up_to_one_day(int months, int days, int hours, int minutes, int passed)
	{
		// Rows: 1 hour back and 10 minutes ahead give 50 minutes; a day back and 2 hours ahead
		// give 22 hours; any larger gap, or a month ahead, gives the full 24 * 60.
		TimeScript clock = Clock(() => Play.Logoff("Christmas", months, days, hours, minutes));
		Assert.Equal(passed, clock.Get_Minutes_Passed());
	}

	[Fact]
	public void Without_a_saved_logoff_no_time_has_passed_for_a_new_player()
	{
		// Set false first, so the assertion shows that Get_Minutes_Passed marked the player as
		// new.
		GameState.is_new_player = false;
		Assert.Equal(0, Clock(null).Get_Minutes_Passed());
		Assert.True(GameState.is_new_player);
	}

	// 9 minutes a coin, limit 40 at the first tiers; a clock set back gives nothing.
	[Theory]
	[InlineData(10, 30, 3)]
	[InlineData(38, 30, 2)]
	[InlineData(40, 300, 0)]
	[InlineData(10, -20, 0)]
	public void Coins_gained_offline_stop_at_the_regeneration_limit(int saved, int minutes_away, int gained)
	{
		Clock(() => { PlayerPrefs.SetInt("Christmas_total_coins", saved); Play.Logoff("Christmas", 0, 0, 0, minutes_away); });
		// Rows: 10 + 3 coins; 38 could gain 3 but stops at 40, so 2; 40 gains none; a logoff 20
		// minutes in the future gains none.
		Assert.Equal(gained, GameState.CalculateCoinsGainedFromRegenRate());
	}
}
