// Stands in for the phone's screen and hands: reads a command a line and runs the game a frame after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Phone
	{
		public static bool background;

		public const string Help = "commands: tap NAME | swipe NAME DX DY | key back|menu | enter TRIGGER NAME | land NAME ON | wait SECONDS | pause | resume | show | quit";

		// Loads the first scene and plays commands until quit or the end of input.
		public static void Run(TextReader input, string scene)
		{
			Console.WriteLine(Help);
			Start(scene);
			string line;
			while (!Application.quit && (line = input.ReadLine()) != null) Command(line);
			if (!Application.quit) Application.Quit();
		}

		public static void Start(string scene)
		{
			Application.LoadLevel(scene);
			Engine.Frame();
		}

		static void Frames(int count)
		{
			for (int i = 0; i < count && !Application.quit; i++) Engine.Frame();
			while (Engine.loadPending && !Application.quit) Engine.Frame();
		}

		static GameObject Live(string name)
		{
			GameObject o = GameObject.Find(name);
			if (!o) Console.WriteLine("no object named " + name + " on the screen");
			return o;
		}

		static Vector3? ScreenPoint(GameObject o)
		{
			Camera camera = Camera.main;
			Vector3 p = camera ? camera.WorldToScreenPoint(o.transform.position) : Vector3.zero;
			return camera && p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height ? p : (Vector3?)null;
		}

		public static void Command(string line)
		{
			string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) return;
			if (background && word[0] != "wait" && word[0] != "resume" && word[0] != "quit")
			{
				Console.WriteLine("the game is in the background: resume first");
				return;
			}
			switch (word[0])
			{
				case "tap" when word.Length == 2:
				case "swipe" when word.Length == 4:
				{
					GameObject o = Live(word[1]);
					if (!o) return;
					Vector3? p = ScreenPoint(o);
					if (p == null) { Console.WriteLine(word[1] + " is not in view"); return; }
					Vector2 at = p.Value;
					Input.QueueTouch(new Touch { position = at, phase = TouchPhase.Began });
					int steps = word[0] == "tap" ? 0 : 5;
					Vector2 move = steps == 0 ? new Vector2(0, 0) : new Vector2(Number(word[2]) / steps, Number(word[3]) / steps);
					for (int i = 0; i < steps; i++)
						Input.QueueTouch(new Touch { position = at += move, phase = TouchPhase.Moved });
					Input.QueueTouch(new Touch { position = at, phase = TouchPhase.Ended });
					Frames(steps + 2);
					return;
				}
				case "key" when word.Length == 2 && (word[1] == "back" || word[1] == "menu"):
					Input.QueueKey(word[1] == "back" ? KeyCode.Escape : KeyCode.Menu);
					Frames(1);
					return;
				case "enter" when word.Length == 3:
				{
					GameObject trigger = Live(word[1]), other = trigger ? Live(word[2]) : null;
					if (!other) return;
					Notify(trigger, "OnTriggerEnter", other.collider);
					Frames(1);
					return;
				}
				case "land" when word.Length == 3:
				{
					GameObject o = Live(word[1]), on = o ? Live(word[2]) : null;
					if (!on) return;
					o = Engine.objects.FindLast(x => x.name == word[1] && x.live); // of several, the newest is the one falling
					Notify(o, "OnCollisionEnter", new Collision(on));
					Frames(1);
					return;
				}
				case "wait" when word.Length == 2:
					// The wait only moves realtimeSinceStartup forward, which in Unity follows the
					// real clock and cannot be set.
					if (background) Time.realtimeSinceStartup += Number(word[1]);
					else Frames((int)Math.Round(Number(word[1]) * 30));
					return;
				case "pause" when !background:
					Broadcast(true);
					background = true;
					PlayerPrefs.Save();
					return;
				case "resume" when background:
					background = false;
					Broadcast(false);
					Frames(1);
					return;
				case "show":
					Show();
					return;
				case "quit":
					Application.Quit();
					return;
			}
			Console.WriteLine("unknown command: " + line.Trim() + " (" + Help + ")");
		}

		static float Number(string text) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;

		static void Notify(GameObject o, string method, object arg)
		{
			foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour>().ToArray())
				if (!s.destroyed) Engine.Call(s, method, new[] { arg }, true);
		}

		static void Broadcast(bool pause)
		{
			foreach (GameObject o in Engine.objects.ToArray())
				if (o.live) Notify(o, "OnApplicationPause", pause);
		}

		// The scene, the texts in view with their words, and what a tap would hit.
		static void Show()
		{
			Console.WriteLine("scene: " + Application.loadedLevelName);
			foreach (GameObject o in Engine.objects.ToArray())
			{
				TextMesh text = o.GetComponent<TextMesh>();
				if (o.live && text && text.text != "" && (!o.renderer || o.renderer.enabled) && ScreenPoint(o) != null)
					Console.WriteLine("  text " + o.name + ": " + text.text.Replace("\n", " / "));
			}
			Camera camera = Camera.main;
			var tappable = Engine.objects.ToArray().Where(o =>
			{
				Vector3? p = o.live && o.collider ? ScreenPoint(o) : null;
				return p != null && Physics.Raycast(camera.ScreenPointToRay(p.Value), out RaycastHit hit, 100f) && hit.collider.gameObject == o;
			}).GroupBy(o => o.name).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
			Console.WriteLine("  tappable: " + string.Join(" ", tappable));
		}
	}
}
