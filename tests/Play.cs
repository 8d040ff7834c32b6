// Drives the game as the console does, from the scene builders, with PlayerPrefs in memory.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All state here is static (engine, PlayerPrefs, console writer), so the assembly turns off
/// parallel tests.
/// </summary>
public static class Play
{
	static StringWriter output = new StringWriter();

	// A fresh install (or the given prefs) starting on a scene.
	public static void Start(string scene = "GameSelection", Action prefs = null)
	{
		Engine.Reset();
		PlayerPrefs.file = null;
		PlayerPrefs.DeleteAll();
		IABAndroid.answerPaid = false;
		// Cleared because a previous test may have ended in the background, which blocks every
		// command but wait, resume and quit.
		Phone.background = false;
		Screen.width = 480;
		Screen.height = 800;
		GameState.sound_is_on = 1;
		GameState.should_show_ads = true;
		Progression.extra_limit_increase = 0;
		// Runs after DeleteAll and before the scenes are registered and loaded, so the loaded
		// scene sees these prefs.
		prefs?.Invoke();
		Program.Register_Scenes();
		// A new writer for each test, so Printed's offsets count only this test's output.
		Console.SetOut(output = new StringWriter());
		Phone.Start(scene);
		// One second is 30 frames, enough for the first scene's start-up to run.
		Run("wait 1");
	}

	// Runs console commands; returns what they printed.
	public static string Run(params string[] commands) => Printed(() => Array.ForEach(commands, Phone.Command));

	// What the game prints while the action runs (a plugin's answer, say).
	public static string Printed(Action action)
	{
		// Marks the output length before the action, so only the new text is returned.
		int from = output.GetStringBuilder().Length;
		action();
		return output.ToString().Substring(from);
	}

	public static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

	// The saved logoff time, set back field by field from the device clock, as Get_Minutes_Passed compares it.
	public static void Logoff(string machine, int months, int days, int hours, int minutes)
	{
		DateTime now = DateTime.Now;
		// Wraps back through the year: January with one month back gives (1 - 1 + 11) % 12 + 1 =
		// 12.
		PlayerPrefs.SetInt(machine + "_logoff_month", (now.Month - months + 11) % 12 + 1);
		// Day, hour and minute are not borrowed from the next field, so they can leave their
		// range. For example, minute 5 less 30 saves -25 with the hour unchanged.
		PlayerPrefs.SetInt(machine + "_logoff_day", now.Day - days);
		PlayerPrefs.SetInt(machine + "_logoff_hour", now.Hour - hours);
		PlayerPrefs.SetInt(machine + "_logoff_minute", now.Minute - minutes);
	}
}
