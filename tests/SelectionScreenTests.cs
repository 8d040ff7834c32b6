// The selection screen, locks and gifts, menus and shop, purchases, sounds and analytics, played as a player would.
using UnityEngine;
using Xunit;

public class SelectionScreenTests
{
	static bool Seen(string name) => GameObject.Find(name) != null;

	// A player who has had the returning player's gifts checked already.
	static void Checked()
	{
		PlayerPrefs.SetInt("free_valentines_machine", 1);
		PlayerPrefs.SetInt("free_100_sorry_coins", 1);
	}

	[Fact]
	public void Selection_screen_faces_the_last_machine_played_with_its_stats()
	{
		Play.Start("GameSelection", () =>
		{
			Checked();
			PlayerPrefs.SetString("last_game_played", "Valentines");
			PlayerPrefs.SetInt("Valentines_total_coins", 20);
			PlayerPrefs.SetInt("flowers_cbonus", 2);
			Play.Logoff("Valentines", 0, 0, 0, 45);
			PlayerPrefs.SetInt("Valentines_current_xp", 300);
			PlayerPrefs.SetInt("Christmas_current_xp", 170);
			PlayerPrefs.SetInt("Valentines_collectable00", 3);
			PlayerPrefs.SetInt("Valentines_collectable11", 9);
		});

		Assert.True(Seen("ValentinesLogo") && Seen("ValentinesPlayButton"));
		// Being logged off 45 minutes at the offline rate shown below, 1 coin per 7 minutes, adds
		// 6 coins (45 / 7 rounded down) to the 20 saved, giving 26.
		Assert.Equal("26", Play.Text("CoinsAmount"));
		Assert.Equal("5", Play.Text("LevelAmount"));
		// Valentines at 300 XP is level 5, Christmas at 170 is level 4 and Easter at 0 is level 1
		// by the thresholds in RulesTests, so the total is 10. The total XP of 470 is 300 plus
		// 170.
		Assert.Equal("10", Play.Text("TotalLevelAmount"));
		Assert.Equal("470", Play.Text("TotalXPAmount"));
		// Each prize level counts at most 6, so levels 3 and 9 add up to 9. The percentage is cut,
		// not rounded, to one decimal.
		Assert.Equal("4.6%", Play.Text("PrizeCollectionAmount"));
		Assert.Equal("1 coin per 7 min.", Play.Text("CoinRegenOfflineAmount"));
		Assert.Equal("1 coin per 24 sec.", Play.Text("CoinRegenOnlineAmount"));
		Assert.All(new[] { "IABAndroidManager", "AdMobAndroidManager", "TapjoyAndroidManager", "Flurry(Clone)" }, plugin => Assert.True(Seen(plugin)));
		Assert.Equal(400, GameObject.Find("CoinsField").transform.childCount);
		Play.Start("GameSelection", () => { Screen.width = 720; Screen.height = 1280; });
		// A second start in the same test, with a 720 by 1280 screen, is classed as the 540 by 960
		// resolution.
		Assert.Equal(DEVICE_RESOLUTION.ATRIX_540x960, GameState.m_resolution);
	}

	[Fact]
	public void Browsing_turns_the_carousel_to_each_machine_and_arrows_blink_when_idle()
	{
		Play.Start("GameSelection", () => PlayerPrefs.SetInt("free_valentines_machine", 1));
		// The left arrow is hidden at 1.5 seconds idle and shown by 2.2 seconds.
		Assert.DoesNotContain("ArrowLeft", Play.Run("wait 1.5", "show"));
		Assert.Contains("text ArrowLeft: <", Play.Run("wait 0.7", "show"));

		Play.Run("tap ValentinesModel", "wait 1");
		Assert.True(Seen("EasterLogo") && Seen("EasterLock") && !Seen("CoinsAmount") && !Seen("ArrowLeft"));
		// Tapping the Valentines model turns the carousel so that locked Easter faces front. The
		// stats and arrows are gone, and the rotator stands at 30 degrees.
		Assert.Equal(30f, GameObject.Find("SceneModelRotator").transform.localEulerAngles.y, 1);

		Play.Run("swipe EasterModel 150 0", "wait 1", "swipe ChristmasModel 150 0", "wait 1");
		Assert.True(Seen("ValentinesLogo") && Seen("ValentinesPlayButton"));
		Assert.Equal("125", Play.Text("CoinsAmount"));

		Play.Run("swipe CoinsAmount -150 0", "wait 1");
		Assert.True(Seen("ValentinesLogo"));
	}

	[Fact]
	public void Returning_player_gets_Valentines_and_100_coins_and_Easter_stays_locked_when_unpaid()
	{
		Play.Start("GameSelection", () =>
		{
			PlayerPrefs.SetString("last_game_played", "Christmas");
			PlayerPrefs.SetInt("Christmas_total_coins", 30);
		});
		// 30 saved coins plus the 100 sorry coins.
		Assert.Equal("130", Play.Text("CoinsAmount"));
		Play.Run("swipe ChristmasModel 150 0", "wait 1");
		Assert.True(Seen("ValentinesPlayButton"));

		Play.Run("swipe ValentinesModel 150 0", "wait 1");
		Assert.True(Seen("EasterLock"));
		Assert.Contains("billing: purchase unlock_easter", Play.Run("tap EasterBuyItNow"));
		Play.Run("wait 0.6");
		// With no paid answer set, the cancel message shows after 0.6 seconds and is cleared a
		// second later. Easter stays locked and no IAB_easter key is written.
		Assert.Equal("Purchase Cancelled", Play.Text("Text_Communicating"));
		Play.Run("wait 1");
		Assert.Equal("", Play.Text("Text_Communicating"));
		Assert.True(Seen("EasterBuyItNow") && !Seen("EasterPlayButton"));
		Assert.False(PlayerPrefs.HasKey("IAB_easter"));
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("free_valentines_machine"), PlayerPrefs.GetInt("free_100_sorry_coins")));
	}

	[Fact]
	public void Play_button_or_front_icon_loads_the_machine_and_change_game_comes_back()
	{
		Play.Start();
		Assert.DoesNotContain("scene:", Play.Run("tap ChristmasLogo", "wait 1"));
		// Tapping the logo loads nothing. The play button loads Loading, then Christmas, and
		// stores Christmas as the last game played.
		Assert.Contains("scene: Loading\nscene: Christmas", Play.Run("tap ChristmasPlayButton", "wait 1"));
		Assert.Equal("Christmas", PlayerPrefs.GetString("last_game_played"));

		Assert.Contains("scene: Loading\nscene: GameSelection", Play.Run("tap Button_Continue", "tap Button_Menu", "tap Button_Change_Game", "wait 1"));
		Assert.Contains("scene: Christmas", Play.Run("tap ChristmasModel", "wait 1"));
	}

	[Fact]
	public void Menus_shop_ads_offers_and_the_Android_keys()
	{
		Play.Start();
		Play.Run("tap ChristmasPlayButton", "wait 1", "tap Button_Continue", "tap Button_Menu", "tap Button_Sound");
		Assert.Contains("text Sound_Off_Text: Off", Play.Run("show"));
		// Each GetInt default is the opposite of the expected value, so the assert passes only if
		// sound_onoff was really written.
		Assert.Equal(0, PlayerPrefs.GetInt("sound_onoff", 1));
		Play.Run("swipe Button_Sound 0 -500"); // the finger slides off the button: one toggle, not one a frame
		Assert.Equal(1, PlayerPrefs.GetInt("sound_onoff", 0));
		Assert.Contains("text Button_Menu: Menu", Play.Run("tap Button_Resume", "show"));

		Play.Run("tap Button_Shop");
		Assert.Equal("", Play.Run("tap Shop_Title"));
		Assert.Contains("billing: purchase get_50_coins_seasons", Play.Run("tap Button_Buy_50_Coins", "wait 0.6"));
		Assert.Equal("Purchase Cancelled", Play.Text("Text_Communicating"));
		Assert.Contains("offers: offer wall shown", Play.Run("tap Button_Free_Coins"));
		Assert.Contains("text Button_Shop: Shop", Play.Run("tap Button_Shop_Back", "show"));

		Assert.Contains("text Options_Title: Menu", Play.Run("key menu", "show"));
		string first = Play.Run("tap Ad_Space"), second = Play.Run("wait 112", "tap Ad_Space");
		Assert.StartsWith("open url: https://market.android.com/", first);
		// A second ad tap 112 seconds later must print something other than the first.
		Assert.DoesNotContain(first, second);

		// The back key inside a machine returns to the selection screen. On the selection screen
		// it ends the analytics session and quits.
		Assert.Contains("scene: GameSelection", Play.Run("key back", "wait 1"));
		Assert.Contains("analytics: session ended", Play.Run("key back"));
		Assert.True(Application.quit);
	}

	[Fact]
	public void Paid_purchases_give_coins_unlock_machines_and_remove_ads()
	{
		Play.Start();
		IABAndroid.answerPaid = true;
		Assert.Contains("sound: sell", Play.Run("tap ChristmasPlayButton", "wait 1", "tap Button_Continue", "tap Button_Shop", "tap Button_Buy_300_Coins"));
		Assert.Equal("+300 Coins!", Play.Text("Text_Bought_Coins_Message"));
		// 40 coins before the purchase plus 300 gives 340.
		Assert.Equal("340", Play.Text("Text_Total_Coins"));

		Assert.DoesNotContain("Button_Buy_Valentines", Play.Run("tap Button_Buy_Valentines", "show"));
		Assert.Equal("Unlocked Valentine!", Play.Text("Text_Bought_Coins_Message"));
		Assert.Equal(1, PlayerPrefs.GetInt("IAB_valentine"));

		// Ad removal is bought through the billing call directly, not through a button.
		Assert.Contains("ads: banner removed", Play.Printed(() => IABAndroid.purchaseProduct(InAppBilling.IAB_REMOVE_ADS)));
		Assert.Equal("No More Ads!", Play.Text("Text_Bought_Coins_Message"));
		Assert.Contains("text Button_Menu: Menu", Play.Run("wait 2", "show"));
		Assert.Equal(1, PlayerPrefs.GetInt("IAB_no_ads"));

		Play.Run("tap Button_Menu", "tap Button_Change_Game", "wait 1", "swipe ChristmasModel 150 0", "wait 1");
		// After buying Valentines it is playable on the selection screen, and with ads removed the
		// AdMob manager is not present there.
		Assert.True(Seen("ValentinesPlayButton") && !Seen("AdMobAndroidManager"));
	}

	[Fact]
	public void Sounds_play_by_name_only_while_sound_is_on()
	{
		Play.Start("GameSelection", () =>
		{
			PlayerPrefs.SetInt("sound_onoff", 0);
			PlayerPrefs.SetInt("Christmas_total_coins", 0);
		});
		// With sound_onoff at 0 no sound line appears, not even from a drop or a coin entering the
		// pan.
		Assert.DoesNotContain("sound:", Play.Run("tap ChristmasPlayButton", "wait 1", "tap Button_Continue", "tap Coin_Drop_Area", "enter Pan Coin_Gold(Clone)"));

		Play.Run("tap Button_Menu", "tap Button_Sound", "tap Button_Resume", "wait 2");
		Assert.Contains("sound: coin_drop_", Play.Run("enter Pan Coin_Gold(Clone)"));
		// Two taps drop the two coins the pan gave; the third finds none.
		Assert.Contains("sound: coin_side_drop", Play.Run("tap Coin_Drop_Area", "tap Coin_Drop_Area", "tap Coin_Drop_Area"));
	}

	[Fact]
	public void Analytics_sessions_end_on_pause_and_start_on_resume()
	{
		Play.Start();
		// Pausing prints only the session end, and resuming begins with the session start, both on
		// the selection screen and inside a machine.
		Assert.Equal("analytics: session ended\n", Play.Run("pause"));
		Assert.StartsWith("analytics: session started\n", Play.Run("resume"));
		Play.Run("tap ChristmasPlayButton", "wait 4");
		Assert.Equal("analytics: session ended\n", Play.Run("pause"));
		Assert.StartsWith("analytics: session started\n", Play.Run("wait 60", "resume"));
	}

	[Theory]
	[InlineData(9665, 9666, 0, 0, true, false)]
	[InlineData(9666, 9665, 0, 0, false, true)]
	[InlineData(0, 0, 1, 1, false, false)]
	public void Valentines_opens_at_Christmas_level_50_and_Easter_at_Valentines_level_50_or_by_purchase(int christmasXp, int valentinesXp, int boughtValentines, int boughtEaster, bool valentinesLocked, bool easterLocked)
	{
		Play.Start("GameSelection", () =>
		{
			PlayerPrefs.SetInt("Christmas_current_xp", christmasXp);
			PlayerPrefs.SetInt("Valentines_current_xp", valentinesXp);
			PlayerPrefs.SetInt("IAB_valentine", boughtValentines);
			PlayerPrefs.SetInt("IAB_easter", boughtEaster);
		});
		// 9666 XP is level 50 and 9665 is not. Easter follows Valentines XP alone: in the first
		// row Valentines is still locked, yet Easter opens. Bought flags open both machines at
		// zero XP.
		Assert.Equal((valentinesLocked, easterLocked), (GameState.is_valentines_locked, GameState.is_easter_locked));
	}

	[Theory]
	[InlineData("Christmas", 0, 0, "0%")]
	[InlineData("Christmas", 9, 0, "2.7%")]
	[InlineData("Valentines", 1, 0, "0.5%")]
	[InlineData("Easter", 6, 6, "100%")]
	public void Prize_percent_counts_levels_up_to_6_over_all_prizes_cut_to_one_decimal(string type, int firstLevel, int otherLevels, string shown)
	{
		Play.Start("GameSelection", () =>
		{
			Checked();
			PlayerPrefs.SetInt("IAB_easter", 1);
			PlayerPrefs.SetString("last_game_played", type);
			for (int prize = 0; prize < 36; prize++)
				PlayerPrefs.SetInt(type + "_collectable" + prize / 4 + prize % 4, prize == 0 ? firstLevel : otherLevels);
		});
		// A level of 9 counts as 6, giving 2.7% on Christmas, and Easter with every level at 6
		// shows 100%.
		Assert.Equal(shown, Play.Text("PrizeCollectionAmount"));
	}

	[Theory]
	[InlineData(38, 45, "40")]
	[InlineData(60, 45, "60")]
	[InlineData(20, -1, "20")]
	public void Offline_coins_count_only_time_logged_off_and_stop_at_the_limit(int coins, int minutesAgo, string shown)
	{
		Play.Start("GameSelection", () =>
		{
			PlayerPrefs.SetInt("Christmas_total_coins", coins);
			if (minutesAgo >= 0) Play.Logoff("Christmas", 0, 0, 0, minutesAgo);
		});
		// 38 coins after 45 minutes stop at the limit of 40. 60 coins, already above the limit,
		// are kept as they are. With no logoff saved (the -1 row), 20 stays 20.
		Assert.Equal(shown, Play.Text("CoinsAmount"));
	}

	[Theory]
	[InlineData("unknown", 0)]
	[InlineData("Christmas", 1)]
	public void No_gift_for_a_fresh_install_or_a_player_checked_before(string lastGamePlayed, int checkedBefore)
	{
		Play.Start("GameSelection", () =>
		{
			PlayerPrefs.SetString("last_game_played", lastGamePlayed);
			PlayerPrefs.SetInt("Christmas_total_coins", 30);
			if (checkedBefore == 1)
			{
				PlayerPrefs.SetInt("free_valentines_machine", 0);
				PlayerPrefs.SetInt("free_100_sorry_coins", 0);
			}
		});
		// A fresh install (unknown last game) and a player whose gift keys are already 0 both keep
		// 30 coins and a locked Valentines. Both keys still read 0 afterwards.
		Assert.Equal("30", Play.Text("CoinsAmount"));
		Assert.True(GameState.is_valentines_locked);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("free_valentines_machine"), PlayerPrefs.GetInt("free_100_sorry_coins")));
	}
}
