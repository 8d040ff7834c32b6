// The GameSelection scene: the machine carousel, the stats and play buttons, the locks, the plugin prefabs and the coin field.
using UnityEngine;

public static class SelectionScene
{
	public static void Build()
	{
		// The camera stands at (0, 3, -12) and is aimed at (0, -4, 0), below the origin, so it
		// looks down past the carousel at y 0.5.
		GameObject camera = global::Build.Camera(new Vector3(0, 3, -12));
		camera.transform.LookAt(new Vector3(0, -4, 0));
		GameSelectionCameraBehavior cameraBehavior = camera.AddComponent<GameSelectionCameraBehavior>();
		// This scene's Sound sets only SFX_SELL, an empty clip named "sell".
		Sound sound = camera.AddComponent<Sound>();
		sound.AUDIO_SOURCE = camera.AddComponent<AudioSource>();
		sound.SFX_SELL = new AudioClip();
		sound.SFX_SELL.name = "sell";
		camera.AddComponent<TimeScript>();

		// The GUI is a child of the camera, 5 units along its forward axis, so it moves with the
		// camera.
		GameObject gui = global::Build.Empty("GameSelectionGUI", camera.transform, new Vector3(0, 0, 5));
		GameSelectionGUIBehavior guiBehavior = gui.AddComponent<GameSelectionGUIBehavior>();
		global::Build.Label("Text_Bought_Coins_Message", gui.transform, new Vector3(0, 0.6f, 0), "");
		global::Build.Label("Text_Communicating", gui.transform, new Vector3(0, 0.3f, 0), "");
		// Only the stats group is listed in locked_machine_objects; the total level and XP texts
		// sit directly under the GUI, outside that group.
		GameObject stats = global::Build.Empty("MachineStats", gui.transform, Vector3.zero);
		guiBehavior.coinsTextAmount = global::Build.Text("CoinsAmount", stats.transform, new Vector3(-0.9f, -0.35f, 0));
		guiBehavior.levelTextAmount = global::Build.Text("LevelAmount", stats.transform, new Vector3(0.9f, -0.35f, 0));
		guiBehavior.prizeCollectionTextAmount = global::Build.Text("PrizeCollectionAmount", stats.transform, new Vector3(-0.9f, -0.7f, 0));
		guiBehavior.coinRegenOfflineAmount = global::Build.Text("CoinRegenOfflineAmount", stats.transform, new Vector3(-0.9f, -1.05f, 0));
		guiBehavior.coinRegenOnlineAmount = global::Build.Text("CoinRegenOnlineAmount", stats.transform, new Vector3(-0.9f, -1.4f, 0));
		guiBehavior.locked_machine_objects = new GameObject[] { stats };
		guiBehavior.totalLevelTextAmount = global::Build.Text("TotalLevelAmount", gui.transform, new Vector3(0.9f, -0.7f, 0));
		guiBehavior.totalXPTextAmount = global::Build.Text("TotalXPAmount", gui.transform, new Vector3(0.9f, -1.05f, 0));
		// The left and right arrows stand at x ±1.3 near the top, left first.
		guiBehavior.arrowObjects = new GameObject[] { Arrow("ArrowLeft", gui.transform, -1.3f, "<"), Arrow("ArrowRight", gui.transform, 1.3f, ">") };

		// Each Group makes a logo, a Play button and a backdrop named from its type. The Find
		// calls below depend on those exact names: if a child is renamed, Find returns null and
		// the .gameObject access throws.
		GameObject christmas = Group("Christmas", gui.transform);
		GameObject valentines = Group("Valentines", gui.transform);
		GameObject easter = Group("Easter", gui.transform);
		// The game-specific groups are ordered Christmas, Valentines, Easter.
		guiBehavior.guiGameSpecificObjects = new GameObject[] { christmas, valentines, easter };
		guiBehavior.valentine_button = valentines.transform.Find("ValentinesPlayButton").gameObject;
		// Only Valentines and Easter get a lock text and a "Buy it now" button. They sit at y -2.2
		// and -2.55, below Play at -1.85.
		guiBehavior.valentine_locked_objects = new GameObject[] { global::Build.Text("ValentinesLock", valentines.transform, new Vector3(0, -2.2f, 0), "Locked: Christmas level 50").gameObject };
		guiBehavior.buy_it_now_valentines_button = global::Build.Text("ValentinesBuyItNow", valentines.transform, new Vector3(0, -2.55f, 0), "Buy it now").gameObject;
		guiBehavior.easter_button = easter.transform.Find("EasterPlayButton").gameObject;
		guiBehavior.easter_locked_objects = new GameObject[] { global::Build.Text("EasterLock", easter.transform, new Vector3(0, -2.2f, 0), "Locked: Valentines level 50").gameObject };
		guiBehavior.buy_it_now_easter_button = global::Build.Text("EasterBuyItNow", easter.transform, new Vector3(0, -2.55f, 0), "Buy it now").gameObject;
		// The PersistentGameSelected object becomes a prefab for the GUI behaviour.
		GameObject persistent = new GameObject("PersistentGameSelected");
		persistent.AddComponent<PersistentGameSelected>();
		guiBehavior.GAMESELECTED_PREFAB = Engine.Prefab(persistent);

		// The parent at y 0.5 is turned toward the camera, so the rotator and models under it are
		// laid out in a frame that faces the viewer.
		GameObject parent = global::Build.Empty("SceneModelRotatorParent", null, new Vector3(0, 0.5f, 0));
		parent.transform.LookAt(camera.transform);
		GameObject rotator = global::Build.Empty("SceneModelRotator", parent.transform, Vector3.zero);
		GameSelectionGameModelRotatorBehavior rotatorBehavior = rotator.AddComponent<GameSelectionGameModelRotatorBehavior>();
		// The models are ordered Christmas, Easter, Valentines, which differs from the group order
		// above. The icons below are picked by index from this order.
		GameObject[] models = new GameObject[] {
			global::Build.Box("ChristmasModel", rotator.transform, Vector3.zero, Vector3.one),
			global::Build.Box("EasterModel", rotator.transform, Vector3.zero, Vector3.one),
			global::Build.Box("ValentinesModel", rotator.transform, Vector3.zero, Vector3.one) };
		rotatorBehavior.gameSceneModels = models;
		// The rotator behaviour is given a radius of 3.5 units.
		rotatorBehavior.radius = 3.5f;
		rotatorBehavior.gameSelectionGUI = gui;
		// The camera behaviour and the rotator share one array of models.
		cameraBehavior.gameSceneModels = models;
		guiBehavior.m_model_rotator = rotatorBehavior;
		guiBehavior.christmas_icon = models[0];
		guiBehavior.easter_icon = models[1];
		guiBehavior.valentine_icon = models[2];

		// The scene behaviour reaches each backdrop through the group made for it.
		GameSelectionSceneBehavior sceneBehavior = new GameObject("GameSelectionScene").AddComponent<GameSelectionSceneBehavior>();
		sceneBehavior.CHRISTMAS_BACKDROP = christmas.transform.Find("ChristmasBackdrop").gameObject;
		sceneBehavior.VALENTINE_BACKDROP = valentines.transform.Find("ValentinesBackdrop").gameObject;
		sceneBehavior.EASTER_BACKDROP = easter.transform.Find("EasterBackdrop").gameObject;
		// There are four plugin prefabs, one object each. The billing one also carries
		// InAppBilling, as in the machine scenes.
		sceneBehavior.ADMOB_PREFAB = global::Build.Plugin<AdMobAndroidManager>("AdMobAndroidManager");
		sceneBehavior.FLURRY_PREFAB = global::Build.Plugin<Flurry>("Flurry");
		sceneBehavior.TAPJOY_PREFAB = global::Build.Plugin<TapjoyAndroidManager>("TapjoyAndroidManager");
		sceneBehavior.IAB_PREFAB = global::Build.Plugin<IABAndroidManager>("IABAndroidManager");
		sceneBehavior.IAB_PREFAB.AddComponent<InAppBilling>();

		// The coin field gets a single prefab, a plain renderer with no collider.
		GameSelectionCoinsFieldBehavior field = new GameObject("CoinsField").AddComponent<GameSelectionCoinsFieldBehavior>();
		GameObject coin = new GameObject("GameSelectionCoin");
		coin.AddComponent<Renderer>();
		field.CoinPrefabs = new GameObject[] { Engine.Prefab(coin) };
	}

	static GameObject Group(string type, Transform gui)
	{
		GameObject group = global::Build.Empty("GUI" + type, gui, Vector3.zero);
		global::Build.Text(type + "Logo", group.transform, Vector3.zero, type);
		global::Build.Text(type + "PlayButton", group.transform, new Vector3(0, -1.85f, 0), "Play");
		// The backdrop sits 11 units behind the group and is scaled 12 by 19. It has a renderer
		// but no collider.
		GameObject backdrop = global::Build.Empty(type + "Backdrop", group.transform, new Vector3(0, 0, 11));
		backdrop.transform.localScale = new Vector3(12, 19, 1);
		backdrop.AddComponent<Renderer>();
		return group;
	}

	static GameObject Arrow(string name, Transform gui, float x, string text)
	{
		GameObject arrow = global::Build.Text(name, gui, new Vector3(x, 1.6f, 0), text).gameObject;
		// This replaces Build.Text's default scale of 1 x 0.3 x 0.1 with 0.4 x 0.4 x 0.1.
		arrow.transform.localScale = new Vector3(0.4f, 0.4f, 0.1f);
		return arrow;
	}
}
