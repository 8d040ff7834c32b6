/*
 * Checks three rules by calling static game code directly, without playing a scene: the level and
 * next requirement reached from total XP, the coin regen limit from a saved collection tier, and
 * the device generation from memory size. The tests share static state, so each one sets what it
 * reads.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void Level_thresholds_grow_by_60_then_by_the_multiplier()
	{
		Progression.Loading_Determine_Level_And_Level_Reqs(0);
		Assert.Equal((1, 50f), (Progression.current_level, Progression.level_req));
		Progression.Loading_Determine_Level_And_Level_Reqs(170);
		// Thresholds run 50, 110, 170, 230, so 170 XP reaches level 4 exactly and the next
		// requirement is 230.
		Assert.Equal((4, 230f), (Progression.current_level, Progression.level_req));
		Progression.Loading_Determine_Level_And_Level_Reqs(300);
		Assert.Equal(5, Progression.current_level);
		Assert.Equal(345.75f, Progression.level_req, 2);
	}

	[Fact]
	public void Regen_limit_follows_the_tier_saved_in_prefs()
	{
		PlayerPrefs.DeleteAll();
		GameState.game_type = "Valentines";
		Progression.extra_limit_increase = 1;
		PlayerPrefs.SetInt("chocolates_cbonus", 3);
		GameState.Set_All_Bonus_Indexes();
		Assert.Equal(61, GameState.Get_Coin_Regen_Limit());
		PlayerPrefs.DeleteAll();
		GameState.Set_All_Bonus_Indexes();
		Assert.Equal(41, GameState.Get_Coin_Regen_Limit());
	}

	[Theory]
	[InlineData(128, 1)]
	[InlineData(256, 2)]
	[InlineData(768, 3)]
	[InlineData(1024, 4)]
	public void Device_generation_comes_from_memory(int megabytes, int generation)
	{
		SystemInfo.systemMemorySize = megabytes;
		Assert.Equal(generation, sTools.Get_Device_Generation());
		// Puts memory back to 1024 so the value set here does not carry into other tests.
		SystemInfo.systemMemorySize = 1024;
	}
}
