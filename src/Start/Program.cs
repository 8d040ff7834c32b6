// The start: registers the five scenes and hands standard input to the console, on the selection screen.
using System;
using UnityEngine;

public static class Program
{
	public static void Register_Scenes()
	{
		Engine.RegisterScene("GameSelection", SelectionScene.Build);
		Engine.RegisterScene("Loading", LoadingScene.Build);
		// Each loop pass captures its own type, so every machine scene builds for its own game
		// type.
		foreach (string type in GameState.game_types)
			Engine.RegisterScene(type, () => MachineScene.Build(type));
	}

	public static void Main()
	{
		Register_Scenes();
		PlayerPrefs.Load("PlayerPrefs.txt");
		Phone.Run(Console.In, "GameSelection");
	}
}
