// The machine scenes Christmas, Valentines and Easter: the camera and its scripts, the machine, coins and prizes, the HUD and the panels the camera visits.
using UnityEngine;

public static class MachineScene
{
	// The camera stands here at the machine and, moved along x, before each panel: welcome -7, prizes 6.99, options 10, shop -10.
	static readonly Vector3 CAMERA_POSITION = new Vector3(0f, 2.543637f, -3.278166f);
	/// <summary>
	/// The 45 degree turn about x tilts the camera down at the machine. Panel and Face_Camera reuse
	/// this same rotation, so every panel lies square to the view wherever the camera stands along
	/// x.
	/// </summary>
	static readonly Vector3 CAMERA_ANGLES = new Vector3(45f, 0f, 0f);

	// A panel faces the camera at this distance, where the 800 pixels of the screen's height are 2 * d * tan(30) units.
	const float PANEL_DISTANCE = 2f;
	/// <summary>
	/// 0.57735 is tan(30), so 2 * 0.57735 / 400 gives about 0.002887 units per pixel, and the
	/// 800-pixel height spans about 2.31 units at the panel distance.
	/// </summary>
	const float PIXEL = PANEL_DISTANCE * 0.57735f / 400f;

	// The collections in the index order CollectionsManager's constants fix, per game type.
	static readonly string[][] COLLECTION_TYPES = {
		new string[] { "Stars", "Christmas Trees", "Bells", "Figurines", "Presents", "Santa Suit", "Wreaths", "Ornaments", "Sugar Cookies" },
		new string[] { "Flowers", "Bears", "Bracelets", "Hearts", "Roses", "Chocolates", "Rings", "Candies" },
		new string[] { "EggsOne", "ChocoBunny", "Tulips", "Basket", "EasterBunny", "EggsTwo", "ChocoBell", "EasterHat", "Chicks" } };

	// Spawner.SPECIAL_COIN_PREFABS: the index is the coin type.
	static readonly string[] SPECIAL_COIN_NAMES = { "Coin_Special_Gold", "Coin_Shower", "Coin_Giant_Drop", "Coin_Walls", "Coin_Silver",
		"Coin_GC", "Coin_XP_15", "Coin_XP_30", "Coin_XP_50", "Coin_Giant", "Coin_Gift" };

	/// <summary>
	/// One message per entry, from a single coin up to six. Build_Hud makes a label for each, so
	/// this array's length sets how many bonus messages the pan holds, and index i holds the label
	/// for BONUS_MESSAGES[i].
	/// </summary>
	static readonly string[] BONUS_MESSAGES = { "Coin!", "Double!", "Triple!", "Quadruple!", "Quintuple!", "Sextuple!" };

	/// <summary>
	/// These statics carry components made early in Build into the later Build_ steps. Each step
	/// therefore relies on the steps before it having run, and the fields keep pointing at the last
	/// scene built.
	/// </summary>
	static GameState game;
	static InGameUserInterfaceBehavior ui;
	static Spawner spawner;
	static Progression progression;
	static CollectionsManager manager;
	static Pan_Player pan;
	static TutorialPopup tutorial;

	/// <summary>
	/// game_type is looked up in GameState.game_types, and its index picks the row of
	/// COLLECTION_TYPES, so both arrays must list the games in the same order. A name not in
	/// game_types gives index -1, and the array access then throws.
	/// </summary>
	public static void Build(string game_type)
	{
		GameObject camera = global::Build.Camera(CAMERA_POSITION);
		camera.transform.localEulerAngles = CAMERA_ANGLES;
		// All the game's scripts in this scene live on the camera object, together with its Sound
		// and AudioSource.
		camera.AddComponent<TimeScript>();
		game = camera.AddComponent<GameState>();
		ui = camera.AddComponent<InGameUserInterfaceBehavior>();
		spawner = camera.AddComponent<Spawner>();
		progression = camera.AddComponent<Progression>();
		Build_Sound(camera);
		game.game_type_passed_in = game_type;
		ui.TRANS_CAMERA = camera.transform;
		ui.FLURRY_PREFAB = global::Build.Plugin<Flurry>("Flurry");
		ui.IAB_PREFAB = global::Build.Plugin<IABAndroidManager>("IABAndroidManager");
		// The billing prefab carries both IABAndroidManager and InAppBilling; the second is added
		// to the object Build.Plugin returned.
		ui.IAB_PREFAB.AddComponent<InAppBilling>();

		// Build_Prizes runs first because it creates the CollectionsManager held in manager, which
		// Build_Machine and Build_Hud then write to. It in turn needs game and ui, set above.
		// Build_Machine creates pan and tutorial, so it must run before Build_Hud.
		Build_Prizes(COLLECTION_TYPES[System.Array.IndexOf(GameState.game_types, game_type)]);
		Build_Machine();
		Build_Coins();
		Build_Hud();
		Build_Welcome();
		Build_Options();
		Build_Shop();
	}

	/// <summary>
	/// Each clip is a new, empty AudioClip carrying only its name. The clips and the camera's
	/// AudioSource are handed to Sound through its fields.
	/// </summary>
	static void Build_Sound(GameObject camera)
	{
		Sound sound = camera.AddComponent<Sound>();
		sound.AUDIO_SOURCE = camera.AddComponent<AudioSource>();
		sound.SFX_COIN_DROP_1 = Clip("coin_drop_1");
		sound.SFX_COIN_DROP_2 = Clip("coin_drop_2");
		sound.SFX_COIN_DROP_3 = Clip("coin_drop_3");
		sound.SFX_SELL = Clip("sell");
		sound.SFX_BARRIERS = Clip("barriers");
		sound.SFX_CREATE_SPECIAL_COIN = Clip("create_special_coin");
		sound.SFX_COIN_SIDE_DROP = Clip("coin_side_drop");
		sound.SFX_GIANT_COIN_FALLING = Clip("giant_coin_falling");
		sound.SFX_GIANT_COIN_LANDING = Clip("giant_coin_landing");
		sound.SFX_NEW_COIN_LANDING_A = Clip("new_coin_landing_a");
		sound.SFX_NEW_COIN_LANDING_B = Clip("new_coin_landing_b");
		sound.SFX_NEW_COIN_LANDING_C = Clip("new_coin_landing_c");
		sound.SFX_MANY_COINS_CLANGING = Clip("many_coins_clanging");
		sound.SFX_MAX_COINS_PLACED = Clip("max_coins_placed");
		sound.SFX_NEW_PRIZE_APPEARS = Clip("new_prize_appears");
		sound.SFX_CANT_SELL = Clip("cant_sell");
		sound.SFX_COIN_REGENERATING = Clip("coin_regenerating");
		sound.SFX_PRIZE_RECIEVED = Clip("prize_recieved");
		sound.SFX_COLLECTION_RELOCKED = Clip("collection_relocked");
		sound.SFX_GUTTER_PRIZE = Clip("gutter_prize");
		sound.SFX_COLLECTION_UNLOCKED = Clip("collection_unlocked");
	}

	// The machine at x = 0: floor, plow and drop area at the back, the player's pan at the front, gutters at the sides.
	static void Build_Machine()
	{
		// The machine root sits at the world origin with no parent, so the local positions below
		// are also world positions.
		Transform machine = global::Build.Empty("Machine", null, Vector3.zero).transform;
		// The floor spans x -1.3 to 1.3 and z -2.4 to 1.6, with its top at y 0.
		game.OBJ_FLOOR_BUTTON = global::Build.Box("MBP_Floor", machine, new Vector3(0f, -0.05f, -0.4f), new Vector3(2.6f, 0.1f, 4f));
		// The plow rests on the floor (y 0 to 0.3) at the back, z 0.6 to 1.4, with a Rigidbody and
		// the Plow script.
		game.OBJ_PLOW = global::Build.Box("Plow", machine, new Vector3(0f, 0.15f, 1f), new Vector3(2.6f, 0.3f, 0.8f));
		game.OBJ_PLOW.AddComponent<Rigidbody>();
		game.OBJ_PLOW.AddComponent<Plow>();
		// The drop area is narrower than the floor (1.4 wide) and sits above the plow at y 0.6.
		GameObject drop_area = global::Build.Box("Coin_Drop_Area", machine, new Vector3(0f, 0.6f, 1f), new Vector3(1.4f, 0.05f, 0.6f));
		// The three drop places are held in this order: drop area, floor button, plow.
		game.COIN_DROP_LOCATION_OBJECTS = new GameObject[] { drop_area, game.OBJ_FLOOR_BUTTON, game.OBJ_PLOW };

		// The pan spans z -2.8 to -2.4, just past the floor's front edge at -2.4, and y -0.45 to
		// -0.15, below the floor's top.
		GameObject pan_object = Trigger("Pan", machine, new Vector3(0f, -0.3f, -2.6f), new Vector3(2.6f, 0.3f, 0.4f));
		pan = pan_object.AddComponent<Pan_Player>();
		// Pan_Player and TutorialPopup share the pan object, and GameState reaches the tutorial
		// through S_TUTORIAL_POPUP.
		tutorial = pan_object.AddComponent<TutorialPopup>();
		game.S_TUTORIAL_POPUP = tutorial;
		// Each gutter spans x 1.3 to 1.6 on its side, just outside the floor's edges at ±1.3, over
		// the floor's full z range. The gutters get Pan_Carnie, not Pan_Player.
		Trigger("Gutter_Left", machine, new Vector3(-1.45f, -0.3f, -0.4f), new Vector3(0.3f, 0.3f, 4f)).AddComponent<Pan_Carnie>();
		Trigger("Gutter_Right", machine, new Vector3(1.45f, -0.3f, -0.4f), new Vector3(0.3f, 0.3f, 4f)).AddComponent<Pan_Carnie>();

		// Coins start near the front left. Turning 90 degrees about x maps the spawn point's local
		// z to the vertical, which is the axis along which Coin_Prefab makes coins thin.
		spawner.TRANS_COIN_SPAWN = global::Build.Empty("Coin_Spawn", machine, new Vector3(-0.78f, 0.1f, -1.9f)).transform;
		spawner.TRANS_COIN_SPAWN.localEulerAngles = new Vector3(90f, 0f, 0f);
		// The giant coin spawn is above the plow's centre (z 1), higher than the regular spawn.
		spawner.TRANS_GIANT_COIN_SPAWN = global::Build.Empty("Giant_Coin_Spawn", machine, new Vector3(0f, 0.3f, 1f)).transform;
		spawner.TRANS_GIANT_COIN_SPAWN.localEulerAngles = new Vector3(90f, 0f, 0f);
		// The two startup special coins sit symmetrically at x ±0.4, halfway back on the floor,
		// with the gift slightly behind them.
		spawner.STARTUP_LOCATION_OF_SPECIAL_COIN_01 = global::Build.Empty("Startup_Special_Coin_1", machine, new Vector3(-0.4f, 0.17f, -1f)).transform;
		spawner.STARTUP_LOCATION_OF_SPECIAL_COIN_02 = global::Build.Empty("Startup_Special_Coin_2", machine, new Vector3(0.4f, 0.17f, -1f)).transform;
		spawner.STARTUP_LOCATION_OF_GIFT = global::Build.Empty("Startup_Gift", machine, new Vector3(0f, 0.3f, -0.6f)).transform;
		// manager exists here only because Build_Prizes ran earlier.
		manager.TRANS_TRINKET_SPAWN = global::Build.Empty("Prize_Spawn", machine, new Vector3(0f, 0.3f, -0.8f)).transform;

		// The coin walls wait behind the machine, hidden, until a bonus raises them.
		game.TRANS_HOLE_FILLERS = global::Build.Empty("Hole_Fillers", machine, new Vector3(0f, 0f, 1.2f)).transform;
		// Each block is 0.4 wide, centred at x ±1.1, so it covers x 0.9 to 1.3 on its side, out to
		// the floor's edge. With the parent at z 1.2, each block spans world z 0 to 2.4.
		game.OBJ_HOLE_FILLER_FLOOR = new GameObject[] {
			global::Build.Box("Hole_Filler_Left", game.TRANS_HOLE_FILLERS, new Vector3(-1.1f, 0.1f, 0f), new Vector3(0.4f, 0.2f, 2.4f)),
			global::Build.Box("Hole_Filler_Right", game.TRANS_HOLE_FILLERS, new Vector3(1.1f, 0.1f, 0f), new Vector3(0.4f, 0.2f, 2.4f)) };
		// This turns off the parent together with both blocks and their colliders. Turning the
		// blocks back on also needs the parent active.
		game.TRANS_HOLE_FILLERS.gameObject.SetActiveRecursively(false);
	}

	// Gold coins (one prefab with a box collider) and the special coins, each prefab set to its type.
	static void Build_Coins()
	{
		// Through chained assignment, GameState and Spawner receive the very same prefab objects.
		// Both gold prefabs are built alike here: type 0, size 0.3.
		game.PREFAB_GOLD_COIN = spawner.PREFAB_GOLD_COIN = Coin_Prefab("Coin_Gold", 0, 0.3f);
		game.PREFAB_GOLD_COIN_W_BOX = spawner.PREFAB_GOLD_COIN_W_BOX = Coin_Prefab("Coin_Gold_Box", 0, 0.3f);
		// The array's length follows SPECIAL_COIN_NAMES, and each coin's type is its index, so a
		// special coin's m_coin_type also indexes this array.
		spawner.SPECIAL_COIN_PREFABS = new GameObject[SPECIAL_COIN_NAMES.Length];
		// Only the entry whose index equals spawner.COIN_PREFAB_INDEX_GIANT is made 0.7 across,
		// giving 0.7 x 0.7 x 0.14. Every other entry is 0.3 x 0.3 x 0.06.
		for (int i = 0; i < SPECIAL_COIN_NAMES.Length; i++)
			spawner.SPECIAL_COIN_PREFABS[i] = Coin_Prefab(SPECIAL_COIN_NAMES[i], i, i == spawner.COIN_PREFAB_INDEX_GIANT ? 0.7f : 0.3f);
	}

	/// <summary>
	/// A coin is a flat box, size across and size * 0.2 thick. It gets a Rigidbody, the Coin script
	/// set to its type, an idle particle emitter, and a reference to its collider.
	/// </summary>
	static GameObject Coin_Prefab(string name, int type, float size)
	{
		GameObject coin = global::Build.Box(name, null, Vector3.zero, new Vector3(size, size, size * 0.2f));
		coin.AddComponent<Rigidbody>();
		Coin script = coin.AddComponent<Coin>();
		script.m_coin_type = type;
		script.EMITTER_FX = coin.AddComponent<ParticleEmitter>();
		script.EMITTER_FX.emit = false;
		// coin.collider is the Collider that Build.Box added.
		script.COLLIDER = coin.collider;
		return Engine.Prefab(coin);
	}

	// The HUD in front of the machine: coins and dots, regeneration timer, level and XP, buttons, messages and tips.
	static void Build_Hud()
	{
		// At x 0 the HUD faces the camera at the machine. Its children are placed in pixels
		// through Px and share the panel's rotation once Face_Camera runs.
		Transform hud = Panel("HUD", 0f);
		// The 480 by 80 bar sits at the top (y 360), 10 pixels further from the camera, so texts
		// at z 0 sit in front of it.
		game.ui_parent = Art("UI_Bar", hud, Px(0, 360, 10), 480, 80);
		pan.TEXT_TOTAL_COINS = Label("Text_Total_Coins", hud, Px(-190, 375), "");
		pan.TEXT_COIN_INCOME_POPUP = Label("Text_Coin_Income_Popup", hud, Px(-190, 280), "");
		pan.EMITTER_PLUS_COIN_FX = Emitter("Plus_Coin_FX", hud, Px(-190, 375));
		// The dots group sits just below the coin total, at the same x.
		game.star_dots = global::Build.Empty("Coin_Dots", hud, Px(-190, 345));
		game.A_COIN_DOT_RENDERERS = new Renderer[4];
		// The dots are 20 pixels apart inside the group: i = 0 is at -30 and i = 3 at 30. The
		// renderer of each "o" label is kept in A_COIN_DOT_RENDERERS.
		for (int i = 0; i < 4; i++)
			game.A_COIN_DOT_RENDERERS[i] = Label("Coin_Dot_" + (i + 1), game.star_dots.transform, Px(-30 + 20 * i, 0), "o").renderer;
		game.TEXT_REGEN_TIMER = Label("Text_Regen_Timer", hud, Px(-190, 315), "");

		progression.current_level_display = Label("Text_Level", hud, Px(-60, 375), "");
		progression.current_xp_display = Label("Text_XP", hud, Px(40, 375), "");
		// The empty XP bar is 1 pixel behind the progress bar of the same place and size (232 by
		// 12), so the progress art draws in front of it.
		Art("XP_Bar", hud, Px(0, 345, 1), 232, 12);
		progression.OBJ_LEVEL_BAR_PROGRESS = Art("XP_Bar_Progress", hud, Px(0, 345), 232, 12).transform;
		progression.FX_LEVEL_UP = Emitter("Level_Up_FX", hud, Px(0, 100));
		// The coin that shows the next level-up bonus stands at coin_position; the others wait at (0, 20, 0).
		progression.coin_position = Px(20, 315);
		// (0, 20, 0) is in panel units, not pixels: about 6900 pixels up, far off the 800-pixel
		// screen.
		progression.OBJ_WALL_COIN = Label("Next_Bonus_Coin_Walls", hud, new Vector3(0f, 20f, 0f), "Next level: Coin Walls").transform;
		progression.OBJ_SHOWER_COIN = Label("Next_Bonus_Coin_Shower", hud, new Vector3(0f, 20f, 0f), "Next level: Coin Shower").transform;
		progression.OBJ_GIANT_COIN = Label("Next_Bonus_Giant_Coin", hud, new Vector3(0f, 20f, 0f), "Next level: Giant Coin").transform;
		progression.OBJ_BONUS_COIN = Label("Next_Bonus_Silver_Coins", hud, new Vector3(0f, 20f, 0f), "Next level: Silver Coins").transform;
		progression.OBJ_EXTRA_LIMIT_COIN = Label("Next_Bonus_Coin_Limit", hud, new Vector3(0f, 20f, 0f), "Next level: +1 Coin Limit").transform;
		progression.OBJ_SPECIAL_SHOWER_COIN = Label("Next_Bonus_Special_Coins", hud, new Vector3(0f, 20f, 0f), "Next level: Special Coins").transform;
		progression.TRANS_LEVEL_UP = Label("Message_Level_Up", hud, Px(0, 100), "Level Up!").transform;
		// .active = false hides just this object, so the level-up message and the +1 regeneration
		// message start hidden.
		progression.TRANS_LEVEL_UP.gameObject.active = false;
		progression.TRANS_PLUS_1_REGEN = Label("Message_Plus_1_Regen", hud, Px(0, 60), "+1 Coin Regeneration Limit!").transform;
		progression.TRANS_PLUS_1_REGEN.gameObject.active = false;
		progression.S_PROMPT_LEVELING = Prompt("Prompt_Leveling", hud, Px(0, 150), "Level up for a bonus!\nThe next one shows\nby the XP bar.");

		// The Prizes button sits at the top right, and its particle effect, stored on the
		// CollectionsManager, sits at the same spot.
		ui.OBJ_B_PRIZES = Button("Button_Prizes", hud, Px(190, 375), 90, 40, "Prizes");
		manager.EMITTER_PRIZES_FX = Emitter("Prizes_FX", hud, Px(190, 375));
		// The Menu and Shop buttons are each stored in two components at once through chained
		// assignment.
		ui.BUTTON_MENU = game.menu_button = Button("Button_Menu", hud, Px(-180, -365), 100, 50, "Menu");
		ui.OBJ_B_IAP_OPEN_SHOP = game.coinstore_button = Button("Button_Shop", hud, Px(180, -365), 100, 50, "Shop");
		// The "No coins" hint group sits just above the Shop button and starts hidden, children
		// included.
		game.OBJ_NO_COINS_ARROWS_PARENT = global::Build.Empty("No_Coins_Arrows", hud, Px(180, -300));
		Label("No_Coins_Arrow", game.OBJ_NO_COINS_ARROWS_PARENT.transform, Vector3.zero, "No coins: Shop");
		game.OBJ_NO_COINS_ARROWS_PARENT.SetActiveRecursively(false);
		game.OBJ_T_TAP_HERE = game.tap_here = Label("Text_Tap_Here", hud, Px(0, 200), "Tap here").gameObject;

		// Combo and special coin messages float up from y -0.3; hidden, they wait at y -50 and 50.
		pan.TRANS_BONUS_MESSAGES = new Transform[BONUS_MESSAGES.Length];
		// Message_Bonus_1 holds "Coin!" and Message_Bonus_6 holds "Sextuple!"; the y -50 here is
		// in panel units.
		for (int i = 0; i < BONUS_MESSAGES.Length; i++)
			pan.TRANS_BONUS_MESSAGES[i] = Label("Message_Bonus_" + (i + 1), hud, new Vector3(0f, -50f, 0f), BONUS_MESSAGES[i]).transform;
		pan.TRANS_BLUE_COIN_MESSAGE = Label("Message_Coin_Shower", hud, new Vector3(0f, 50f, 0f), "Coin Shower!").transform;
		pan.TRANS_RED_COIN_MESSAGE = Label("Message_Giant_Coin", hud, new Vector3(0f, 50f, 0f), "Giant Coin!").transform;
		pan.TRANS_GIFT_COIN_MESSAGE = Label("Message_Gift", hud, new Vector3(0f, 50f, 0f), "Special Coins!").transform;
		pan.TRANS_SILVER_COIN_MESSAGE = Label("Message_Silver_Coin", hud, new Vector3(0f, 50f, 0f), "Bonus Coins!").transform;
		pan.TRANS_COIN_WALL_MESSAGE = Label("Message_Coin_Walls", hud, new Vector3(0f, 50f, 0f), "Coin Walls!").transform;
		pan.TRANS_BONUS_XP_MESSAGE = Label("Message_Bonus_XP", hud, new Vector3(0f, 50f, 0f), "Bonus XP!").transform;
		pan.TRANS_PRIZE_MESSAGE = Label("Message_Prize", hud, new Vector3(0f, 50f, 0f), "New Prize!").transform;
		// The emitter is a child of the prize message, so it moves with the message.
		pan.EMMITER_PRIZE_MESSAGE = Emitter("Prize_Message_FX", pan.TRANS_PRIZE_MESSAGE, Vector3.zero);

		// All three tutorial prompts share the screen centre, so they overlap if several are shown
		// at once.
		tutorial.S_PROMPT_TRY_TAPPING = Prompt("Prompt_Try_Tapping", hud, Px(0, 0), "Tap quickly to drop\nseveral coins at once!\n(tap to go on)");
		tutorial.S_PROMPT_DOUBLE_TRIPLE = Prompt("Prompt_Double_Triple", hud, Px(0, 0), "Coins falling in together\ngive combo bonuses!\n(tap to go on)");
		tutorial.S_PROMPT_COIN_ATTACK = Prompt("Prompt_Coin_Attack", hud, Px(0, 0), "4 coins in a row\nmake a Silver Coin!\n(tap to go on)");
		Face_Camera(hud);
	}

	// The welcome screen: coins gained offline and the income rules; Continue goes to the machine.
	static void Build_Welcome()
	{
		Transform panel = Panel("Welcome_Screen", -7f);
		// Among the panels, only the welcome panel's root carries a renderer of its own.
		panel.gameObject.AddComponent<Renderer>();
		WelcomeScreen welcome = panel.gameObject.AddComponent<WelcomeScreen>();
		Label("Welcome_Title", panel, Px(0, 330), "Welcome!");
		welcome.TEXT_COINS_GAINED = Label("Text_Coins_Gained", panel, Px(0, 230), "");
		Label("Offline_Rate_Caption", panel, Px(0, 120), "Offline you gain 1 Coin every");
		welcome.TEXT_OFFLINE_RATE = Label("Text_Offline_Rate", panel, Px(0, 80), "");
		Label("Online_Rate_Caption", panel, Px(0, 20), "Online you gain 1 Coin every");
		welcome.TEXT_ONLINE_RATE = Label("Text_Online_Rate", panel, Px(0, -20), "");
		Label("Regen_Limit_Caption", panel, Px(0, -80), "Coins regenerate up to");
		welcome.TEXT_COIN_INCOME_RULES_2 = Label("Text_Coin_Income_Rules_2", panel, Px(0, -120), "");
		welcome.OBJ_B_WHY = Button("Button_Why", panel, Px(160, -180), 100, 50, "Why?");
		// Each button's renderer belongs to the button's own object, which Build.Text made through
		// Build.Box.
		welcome.RENDERER_T_WHY = welcome.OBJ_B_WHY.renderer;
		welcome.OBJ_B_CONTINUE = Button("Button_Continue", panel, Px(0, -300), 220, 70, "Continue");
		welcome.RENDERER_T_CONTINUE = welcome.OBJ_B_CONTINUE.renderer;
		// The Why prompt sits between the Why button and Continue and starts hidden, like every
		// Prompt.
		welcome.S_PROMPT_WHY = Prompt("Prompt_Why", panel, Px(0, -230), "Coins come back over time,\nbut only up to the\nCoin Regeneration Limit.");
		Face_Camera(panel);
	}

	// The prizes screen: a bar with Back, the scrolling list of collections, the sell area and the unlock display.
	static void Build_Prizes(string[] types)
	{
		Transform panel = Panel("Prizes", 6.99f);
		// The bar sits 20 pixels nearer the camera than the panel, and its Back button and title
		// another 5 nearer, so they stay in front of the list.
		game.collection_bar = global::Build.Empty("Collection_Bar", panel, Px(0, 360, -20));
		Transform bar = game.collection_bar.transform;
		// The list root sits 0.76 units (about 263 pixels) above the panel's centre. Row i sits
		// 0.2 + 0.45 * i units below it.
		GameObject list = global::Build.Empty("Collections", panel, new Vector3(0f, 0.76f, 0f));
		manager = list.AddComponent<CollectionsManager>();
		// Collections_Top is a touchable Box, while the back art behind it, 5 pixels further away,
		// has no collider.
		manager.RENDERER_COLLECTIONS_TOP = global::Build.Box("Collections_Top", bar, Vector3.zero, Px(480, 80, 10)).renderer;
		manager.RENDERER_COLLECTIONS_TOP_BACK = Art("Collections_Top_Back", bar, Px(0, 0, 5), 480, 80).renderer;
		ui.PRIZE_COLLECTION_BACK_BUTTON = Button("Button_Prizes_Back", bar, Px(-180, 0, -5), 90, 50, "Back");
		Label("Prizes_Title", bar, Px(20, 0, -5), "Prizes");

		// There is one Collection per name in types, in the same order, so a row's index is its
		// collection index.
		manager.COLLECTIONS_ARRAY = new Collection[types.Length];
		for (int i = 0; i < types.Length; i++)
			manager.COLLECTIONS_ARRAY[i] = Build_Collection(types[i], i, list.transform);
		// Entry 0 is the Lock texture; entries 1 to 6 are Tier_1 to Tier_6.
		manager.TEXTURE_LOCK_AND_TIERS = new Texture[7];
		for (int i = 0; i < 7; i++)
			manager.TEXTURE_LOCK_AND_TIERS[i] = Named_Texture(i == 0 ? "Lock" : "Tier_" + i);
		GameObject sparkle = new GameObject("Prize_Sparkle");
		sparkle.AddComponent<ParticleEmitter>();
		manager.PREFAB_FX_NEW_TRINKET_SPARKLE = Engine.Prefab(sparkle);
		manager.EMITTER_SPARKLE = Emitter("Unlock_Sparkle_FX", panel, Px(0, 0));
		// Px(0, -2000) is about 5.8 units below the panel's centre, far off the screen, where the
		// selection and lock boxes start.
		manager.TRANS_SELECTION_BOX = Art("Selection_Box", panel, Px(0, -2000), 90, 60).transform;
		manager.TRANS_SELECTED_LOCK_BOX = Art("Selected_Lock_Box", panel, Px(0, -2000), 50, 50).transform;
		manager.TRANS_SELECTED_LOCK_BOX.gameObject.active = false;

		// The sell area waits below the screen; Move_Sell_Area_Up raises its background to about y 0.
		GameObject sell_area = global::Build.Empty("Sell_Area", panel, Px(0, -250, -40));
		// The background sits 0.7 units (about 242 pixels) below the sell area, which is itself
		// 250 pixels below centre. That puts it near y -492 pixels, below the screen's bottom edge
		// at -400.
		manager.OBJ_SELECTED_BACKGROUND = global::Build.Empty("Selected_Background", sell_area.transform, new Vector3(0f, -0.7f, 0f));
		manager.OBJ_SELECTED_BACKGROUND.AddComponent<Renderer>();
		Transform background = manager.OBJ_SELECTED_BACKGROUND.transform;
		// The Sell button, the texts and the spawn point are children of the background, so they
		// move with it.
		manager.OBJ_B_SELL = Button("Button_Sell", background, Px(180, 0), 90, 50, "Sell");
		manager.OBJ_LINE_1_COLLECTION_BONUS = Label("Text_Collection_Bonus", background, Px(-40, 60), "Collection Bonus:").gameObject;
		manager.TEXT_LINE_2_BONUS_MESSAGE = Label("Text_Bonus_Message", background, Px(-40, 20), "");
		manager.TEXT_LINE_3_TRADE_MESSAGE = Label("Text_Trade_Message", background, Px(-40, -20), "");
		manager.OBJ_T_SELLING_WILL_LOCK = Label("Text_Selling_Will_Lock", background, Px(-40, -60), "Selling will lock this bonus!").gameObject;
		manager.OBJ_T_SELLING_WILL_LOCK.active = false;
		// Relative to the background, the selected prize spawns on the left and 20 pixels nearer
		// the camera.
		manager.TRANS_SELECTED_SPAWN_POINT = global::Build.Empty("Selected_Prize_Spawn", background, Px(-190, 0, -20)).transform;

		// The unlock display is the nearest layer on this panel (z -60). It starts hidden with its
		// text and background.
		manager.OBJ_REWARD_UNLOCKED = global::Build.Empty("Reward_Unlocked", panel, Px(0, 100, -60));
		manager.OBJ_REWARD_UNLOCKED.AddComponent<Renderer>();
		manager.TEXT_UNLOCKED = Label("Text_Unlocked", manager.OBJ_REWARD_UNLOCKED.transform, Vector3.zero, "");
		manager.OBJ_UNLOCKED_TEXT_BACKGROUND = Art("Unlocked_Text_Background", manager.OBJ_REWARD_UNLOCKED.transform, Px(0, 0, 5), 300, 80);
		manager.OBJ_REWARD_UNLOCKED.SetActiveRecursively(false);
		Face_Camera(panel);
	}

	// A row of the list: the four counts (touched to show a prize), the lock icon, and the four prizes that fall in the machine.
	static Collection Build_Collection(string type, int index, Transform list)
	{
		// Spaces become underscores only in the object names. For example, "Santa Suit" gives
		// Collection_Santa_Suit, while COLLECTION_TYPE keeps "Santa Suit".
		string name = type.Replace(" ", "_");
		// Row 0 sits at y -0.2, row 1 at -0.65, row 2 at -1.1.
		GameObject row = global::Build.Empty("Collection_" + name, list, new Vector3(0f, -0.2f - 0.45f * index, 0f));
		Collection collection = row.AddComponent<Collection>();
		collection.COLLECTION_TYPE = type;
		// The value rises by 5 per row: 10, 15, 20 and so on.
		collection.TRINKET_VALUE = 10 + 5 * index;
		// The value is always 0.3 more than the row's depth below the list: for row 1, 0.95
		// against 0.65.
		collection.BEST_VISIBILITY_POS_Y = 0.5f + 0.45f * index;
		Label("Title_" + name, row.transform, Px(-150, 50), type);
		collection.A_COLLECTABLES_TEXT = new TextMesh[4];
		collection.A_TRINKET_PREFABS = new GameObject[4];
		// The counts sit 100 pixels apart at x -150, -50, 50 and 150 and start as "x0". They carry
		// the Trinket tag, like the prize prefabs.
		for (int n = 0; n < 4; n++) {
			TextMesh count = global::Build.Text("Count_" + name + "_" + (n + 1), row.transform, Px(-150 + 100 * n, 0), "x0");
			// This replaces Build.Text's default 1 x 0.3 x 0.1 scale with 80 by 50 pixels.
			count.transform.localScale = Px(80, 50, 50);
			count.gameObject.tag = "Trinket";
			collection.A_COLLECTABLES_TEXT[n] = count;
			// Prefab n pairs with count n; their names run from _1 to _4.
			collection.A_TRINKET_PREFABS[n] = Trinket_Prefab("Prize_" + name + "_" + (n + 1), type, n);
		}
		// The lock box stands right of the last count, at x 215, and is tagged Lock_Icon.
		collection.OBJ_LOCK = global::Build.Box("Lock_" + name, row.transform, Px(215, 0), Px(40, 40, 40));
		collection.OBJ_LOCK.tag = "Lock_Icon";
		return collection;
	}

	// A prize: tagged, a body and a box; the Christmas prizes CollectionsManager turns for display have their art children.
	static GameObject Trinket_Prefab(string name, string type, int member)
	{
		// Every prize is a 0.25 cube with a Rigidbody and the Trinket tag.
		GameObject trinket = global::Build.Box(name, null, Vector3.zero, new Vector3(0.25f, 0.25f, 0.25f));
		trinket.tag = "Trinket";
		trinket.AddComponent<Rigidbody>();
		// Only Santa Suit members 0 and 1 get two art children. Every Wreaths and Stars member
		// gets one, and all other prizes get none, so no Valentines or Easter prize has art
		// children.
		if (type == "Santa Suit" && member < 2) {
			global::Build.Empty("SantaSuit_Art_A", trinket.transform, Vector3.zero).AddComponent<Renderer>();
			global::Build.Empty("SantaSuit_Art_B", trinket.transform, Vector3.zero).AddComponent<Renderer>();
		}
		else if (type == "Wreaths")
			global::Build.Empty("Wreath_Art", trinket.transform, Vector3.zero).AddComponent<Renderer>();
		else if (type == "Stars")
			global::Build.Empty("Star_Art", trinket.transform, Vector3.zero).AddComponent<Renderer>();
		return Engine.Prefab(trinket);
	}

	// The options menu: Resume, Change Game, sound on and off, the ad.
	static void Build_Options()
	{
		Transform panel = Panel("Options_Menu", 10f);
		OptionsMenuPopupBehavior options = panel.gameObject.AddComponent<OptionsMenuPopupBehavior>();
		// GameState keeps the whole options panel as options_menu.
		game.options_menu = panel.gameObject;
		// The 440 by 760 background is 20 pixels behind everything else on the panel.
		game.options_background = Art("Options_Background", panel, Px(0, 0, 20), 440, 760);
		Label("Options_Title", panel, Px(0, 330), "Menu");
		ui.BUTTON_MENU_RESUME_GAME = Button("Button_Resume", panel, Px(0, 220), 240, 70, "Resume");
		options.buttonChangeGame = Button("Button_Change_Game", panel, Px(0, 120), 240, 70, "Change Game");
		options.buttonSoundOnOff = Button("Button_Sound", panel, Px(-50, 20), 140, 70, "Sound");
		// The On and Off art are made at the same spot, each with its label 1 pixel nearer the
		// camera.
		options.BUTTON_ON = Art("Sound_On", panel, Px(110, 20), 60, 60);
		options.BUTTON_ON_TEXT = Label("Sound_On_Text", panel, Px(110, 20, -1), "On").gameObject;
		options.BUTTON_OFF = Art("Sound_Off", panel, Px(110, 20), 60, 60);
		options.BUTTON_OFF_TEXT = Label("Sound_Off_Text", panel, Px(110, 20, -1), "Off").gameObject;
		ui.OBJ_AD_SPACE = global::Build.Box("Ad_Space", panel, Px(0, -200), Px(400, 120, 10));
		// In Unity, reading renderer.material gives the ad box its own material instance, which is
		// kept with the two ad textures.
		ui.MAT_AD_MATERIAL = ui.OBJ_AD_SPACE.renderer.material;
		ui.AD_TEXTURES = new Texture[] { Named_Texture("Ad_Coin_Game"), Named_Texture("Ad_Cookie_Game") };
		// A small touchable box stands in the bottom-right corner of the options panel.
		ui.OBJ_CHEAT_COIN = global::Build.Box("Cheat_Coin", panel, Px(200, -360), Px(30, 30, 30));
		Face_Camera(panel);
	}

	// The shop: coin packs and machine unlocks go to billing; Free Coins to the offers; Back to the machine.
	static void Build_Shop()
	{
		Transform panel = Panel("Shop", -10f);
		Label("Shop_Title", panel, Px(0, 350), "Coin Shop");
		// These two labels are not assigned to any field.
		Label("Text_Communicating", panel, Px(0, 300), "");
		Label("Text_Bought_Coins_Message", panel, Px(0, 265), "");
		// The buy buttons stand 70 pixels apart, from y 200 down to -220.
		ui.OBJ_B_IAB_BUY_50_COINS = Button("Button_Buy_50_Coins", panel, Px(0, 200), 260, 60, "50 Coins");
		ui.OBJ_B_IAB_BUY_300_COINS = Button("Button_Buy_300_Coins", panel, Px(0, 130), 260, 60, "300 Coins");
		ui.OBJ_B_IAB_BUY_750_COINS = Button("Button_Buy_750_Coins", panel, Px(0, 60), 260, 60, "750 Coins");
		ui.OBJ_B_IAB_BUY_2000_COINS = Button("Button_Buy_2000_Coins", panel, Px(0, -10), 260, 60, "2000 Coins");
		// A bought sign sits behind its buy button.
		ui.OBJ_B_IAB_BUY_VALENTINE = Button("Button_Buy_Valentines", panel, Px(0, -80), 260, 60, "Unlock Valentines");
		// The bought sign is 20 pixels behind its button, so the button draws over it while both
		// are active.
		ui.OBJ_B_IAB_BUY_VALENTINE_BOUGHT = Art("Valentines_Bought", panel, Px(0, -80, 20), 260, 60);
		ui.OBJ_B_IAB_BUY_EASTER = Button("Button_Buy_Easter", panel, Px(0, -150), 260, 60, "Unlock Easter");
		ui.OBJ_B_IAB_BUY_EASTER_BOUGHT = Art("Easter_Bought", panel, Px(0, -150, 20), 260, 60);
		ui.OBJ_B_FREE_COINS = Button("Button_Free_Coins", panel, Px(0, -220), 260, 60, "Free Coins");
		ui.OBJ_B_IAP_BACK = Button("Button_Shop_Back", panel, Px(0, -330), 200, 60, "Back");
		Face_Camera(panel);
	}

	// A panel in front of the camera when the camera stands at x; Face_Camera turns it, with what was made on it, to face the camera.
	static Transform Panel(string name, float x)
	{
		// For the shop at x -10, the camera would stand at (-10, 2.544, -3.278) with forward (0,
		// -0.707, 0.707). The panel centre is that point plus 2 * forward, about (-10, 1.129,
		// -1.864).
		Vector3 camera = new Vector3(x, CAMERA_POSITION.y, CAMERA_POSITION.z);
		return global::Build.Empty(name, null, camera + Quaternion.Euler(CAMERA_ANGLES) * Vector3.forward * PANEL_DISTANCE).transform;
	}

	static void Face_Camera(Transform panel)
	{
		// With the camera's own rotation, the panel's x, y and z become screen right, up and away
		// from the camera, which is what Px assumes.
		panel.rotation = Quaternion.Euler(CAMERA_ANGLES);
	}

	// Screen pixels to panel units: x right and y up from the middle of the screen, z away from the camera.
	static Vector3 Px(float x, float y, float z = 0f)
	{
		// Every axis is scaled by PIXEL, so z is in pixels too: Px(0, 0, 20) is about 0.058 units
		// away from the camera.
		return new Vector3(x, y, z) * PIXEL;
	}

	// A button: a text with a box to touch, w by h pixels.
	static GameObject Button(string name, Transform parent, Vector3 position, float w, float h, string text)
	{
		TextMesh mesh = global::Build.Text(name, parent, position, text);
		// This rescales Build.Text's 1 x 0.3 x 0.1 box to w by h pixels, with depth h. For
		// example, 100 by 50 gives about 0.289 x 0.144 x 0.144 units.
		mesh.transform.localScale = Px(w, h, h);
		return mesh.gameObject;
	}

	// Art that is seen, not touched: a renderer and a size in pixels.
	static GameObject Art(string name, Transform parent, Vector3 position, float w, float h)
	{
		GameObject art = global::Build.Empty(name, parent, position);
		// Art is sized the same way as Button, but with a renderer only.
		art.transform.localScale = Px(w, h, h);
		art.AddComponent<Renderer>();
		return art;
	}

	/// <summary>
	/// The position is passed through unchanged, so callers pass Px for pixels or plain units as
	/// they need.
	/// </summary>
	static TextMesh Label(string name, Transform parent, Vector3 position, string text) => global::Build.Label(name, parent, position, text);

	// A box that things fall into.
	static GameObject Trigger(string name, Transform parent, Vector3 position, Vector3 size)
	{
		GameObject trigger = global::Build.Box(name, parent, position, size);
		// As a trigger, the box reports overlaps instead of blocking, so falling coins and prizes
		// pass into it rather than resting on top.
		trigger.collider.isTrigger = true;
		return trigger;
	}

	static ParticleEmitter Emitter(string name, Transform parent, Vector3 position)
	{
		ParticleEmitter emitter = global::Build.Empty(name, parent, position).AddComponent<ParticleEmitter>();
		// Emitters start idle, with emit off.
		emitter.emit = false;
		return emitter;
	}

	// A prompt: a circle, an arrow on a pivot and a message, hidden until a script displays it.
	static ArrowPrompt Prompt(string name, Transform parent, Vector3 position, string message)
	{
		// A prompt has a 300 by 160 circle 2 pixels behind it and a 30 by 50 arrow 110 pixels
		// below a pivot at the prompt's centre. Turning the pivot swings the arrow around that
		// centre.
		GameObject root = global::Build.Empty(name, parent, position);
		ArrowPrompt prompt = root.AddComponent<ArrowPrompt>();
		prompt.OBJ_CIRCLE = Art(name + "_Circle", root.transform, Px(0, 0, 2), 300, 160);
		GameObject pivot = global::Build.Empty(name + "_Arrow_Pivot", root.transform, Vector3.zero);
		prompt.OBJ_ARROW = Art(name + "_Arrow", pivot.transform, Px(0, -110, 1), 30, 50);
		prompt.TEXT_MESSAGE = Label(name + "_Text", root.transform, Vector3.zero, message);
		// The whole prompt starts inactive, children included.
		root.SetActiveRecursively(false);
		return prompt;
	}

	static AudioClip Clip(string name)
	{
		// The clip is empty and carries only a name.
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	static Texture Named_Texture(string name)
	{
		// The texture is new and carries only a name.
		Texture texture = new Texture();
		texture.name = name;
		return texture;
	}
}
