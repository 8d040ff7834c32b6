/*
 * Builds and manages the coins on the machine bed and the prizes spawned for game events. Gold
 * coins are kept in two lists, split by whether the box-collider prefab was used, and special
 * coins in a third. The event methods (shower, giant coin, special burst, earthquake, conversion)
 * create objects and push them into these lists. Setup_Gold_Coin_Friction reads the lists to tune
 * physics, and Save/Load_Special_Coins_In_Game persist special coins to PlayerPrefs under
 * game-type-prefixed keys. Start_Spawner fixes the startup order: grid first, then loading, which
 * also unlocks saving.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public partial class Spawner : MonoBehaviour
{
    public GameObject PREFAB_GOLD_COIN;
    public GameObject PREFAB_GOLD_COIN_W_BOX;
    /// <summary>
    /// Prefabs indexed by the COIN_PREFAB_INDEX_* values below and by saved coin types;
    /// COIN_PREFAB_INDEX_GOLD keeps its default of 0.
    /// </summary>
    public GameObject[] SPECIAL_COIN_PREFABS;
    public int COIN_PREFAB_INDEX_GOLD;
    public int COIN_PREFAB_INDEX_BLUE_SILVER;
    public int COIN_PREFAB_INDEX_RED_RED;
    public int COIN_PREFAB_INDEX_SILVER_PINK;
    public int COIN_PREFAB_INDEX_GREEN_PURPLE;
    public int COIN_PREFAB_INDEX_GC;
    public int COIN_PREFAB_INDEX_15XP;
    public int COIN_PREFAB_INDEX_30XP;
    public int COIN_PREFAB_INDEX_50XP;
    public int COIN_PREFAB_INDEX_GIANT;
    public int COIN_PREFAB_INDEX_NONE_GREEN;
    public Transform TRANS_GIANT_COIN_SPAWN;
    public Transform TRANS_MACHINE;
    public Transform TRANS_COIN_SPAWN;
    /// <summary>
    /// Startup positions for the two special coins and, with the indices below, the gift trinket
    /// placed on a first run.
    /// </summary>
    public Transform STARTUP_LOCATION_OF_SPECIAL_COIN_01;
    public Transform STARTUP_LOCATION_OF_SPECIAL_COIN_02;
    public int STARTUP_COLLECTIONS_ARRAY_INDEX_OF_PREFAB;
    public int STARTUP_TRINKET_ARRAY_INDEX_OF_PREFAB;
    public Transform STARTUP_LOCATION_OF_GIFT;
    /// <summary>
    /// Set in Awake to this component's own transform, so Earthquake shakes whatever object the
    /// spawner sits on.
    /// </summary>
    private Transform TRANS_CAMERA;
    /// <summary>
    /// Per-step growth used by the three-step pop-in animation; 1.08^3 is about 1.26, close to
    /// SPECIAL_COIN_FINAL_SCALE.
    /// </summary>
    private float INCREMENTAL_SPECIAL_SCALE;
    private float SPECIAL_COIN_FINAL_SCALE;
    /// <summary>
    /// Gold coins spawned with the plain prefab; Convert_Random_Coin_To_Special and
    /// Find_Coin_Not_On_Edge look here first.
    /// </summary>
    private UnityScript.Lang.Array m_gold_coins_in_game;
    /// <summary>
    /// Gold coins spawned with the box-collider prefab.
    /// </summary>
    private UnityScript.Lang.Array m_gold_coins_using_box_in_game;
    /// <summary>
    /// Special coins; destroyed entries stay in the list, and Save_Special_Coins_In_Game skips
    /// them.
    /// </summary>
    public UnityScript.Lang.Array m_special_coins_in_game;
    /// <summary>
    /// Fixed x (left, right) and z positions for the four coins of Special_Coins_Effect, one per
    /// loop index.
    /// </summary>
    private Vector2[] SCE_Offsets;
    /// <summary>
    /// Added to a coin's velocity by Apply_Earthquake_Velocity: an upward kick plus a push toward
    /// negative z.
    /// </summary>
    private Vector3 EARTH_QUAKE_VELOCITY;
    /// <summary>
    /// Coins at or below MIN_Z get no kick; MAX_Z is the reference for the per-coin delay.
    /// </summary>
    private float MIN_Z_FOR_QUAKE;
    private float MAX_Z_FOR_QUAKE;
    private float QUAKE_YIELD_MULTIPLIER;
    private int COIN_ROWS_PER_SHOWER;
    private int COINS_PER_SHOWER_ROW;
    /// <summary>
    /// Index into m_friction_levels last applied; starts at 0, so a first call that also lands on
    /// level 0 changes nothing.
    /// </summary>
    private int m_friction_level;
    /// <summary>
    /// Coin-count thresholds paired with m_friction_values; more coins on the bed means lower
    /// gold-coin friction.
    /// </summary>
    private int[] m_friction_levels;
    private float[] m_friction_values;
    /// <summary>
    /// Set by Load_Special_Coins_In_Game; until then Save_Special_Coins_In_Game refuses to write,
    /// so the stored set can't be replaced before it has been read back.
    /// </summary>
    private bool m_loaded_special_coins;
    private float SPECIAL_COIN_LOADING_SPAWN_POS_Y;
    /// <summary>
    /// Box a loaded special coin must lie in; Destroy_If_Out_Of_Bounds removes coins outside it.
    /// </summary>
    private float LOAD_MIN_X;
    private float LOAD_MAX_X;
    private float LOAD_MIN_Y;
    private float LOAD_MAX_Y;
    private float LOAD_MIN_Z;
    private float LOAD_MAX_Z;

    public Spawner()
    {
        this.COIN_PREFAB_INDEX_BLUE_SILVER = 1;
        this.COIN_PREFAB_INDEX_RED_RED = 2;
        this.COIN_PREFAB_INDEX_SILVER_PINK = 3;
        this.COIN_PREFAB_INDEX_GREEN_PURPLE = 4;
        this.COIN_PREFAB_INDEX_GC = 5;
        this.COIN_PREFAB_INDEX_15XP = 6;
        this.COIN_PREFAB_INDEX_30XP = 7;
        this.COIN_PREFAB_INDEX_50XP = 8;
        this.COIN_PREFAB_INDEX_GIANT = 9;
        this.COIN_PREFAB_INDEX_NONE_GREEN = 10;
        this.INCREMENTAL_SPECIAL_SCALE = 1.08f;
        this.SPECIAL_COIN_FINAL_SCALE = 1.25f;
        this.m_gold_coins_in_game = new UnityScript.Lang.Array();
        this.m_gold_coins_using_box_in_game = new UnityScript.Lang.Array();
        this.m_special_coins_in_game = new UnityScript.Lang.Array();
        this.SCE_Offsets = new Vector2[]
        {
            new Vector2(-0.5f, 1.2f),
            new Vector2(-0.35f, 0.7f),
            new Vector2(0.35f, 0.7f),
            new Vector2(0.5f, 1.2f)
        };
        this.EARTH_QUAKE_VELOCITY = new Vector3(0f, 1.2f, -0.95f);
        this.MIN_Z_FOR_QUAKE = -2.1f;
        this.MAX_Z_FOR_QUAKE = 0.3f;
        this.QUAKE_YIELD_MULTIPLIER = 1f;
        this.COIN_ROWS_PER_SHOWER = 3;
        this.COINS_PER_SHOWER_ROW = 3;
        this.m_friction_levels = new int[] { 55, 65, 75, 85, 100 };
        this.m_friction_values = new float[] { 0.2f, 0.15f, 0.1f, 0.04f, 0.01f };
        this.SPECIAL_COIN_LOADING_SPAWN_POS_Y = 0.1f;
        this.LOAD_MIN_X = -1.3f;
        this.LOAD_MAX_X = 1.3f;
        this.LOAD_MIN_Y = -0.5f;
        this.LOAD_MAX_Y = 1.5f;
        this.LOAD_MIN_Z = -2.4f;
        this.LOAD_MAX_Z = 1.6f;
    }

    /// <summary>
    /// Counts list entries, not live objects, so destroyed coins still in a list are counted.
    /// </summary>
    public virtual int Get_Total_Coins() => this.m_gold_coins_in_game.length + this.m_gold_coins_using_box_in_game.length + this.m_special_coins_in_game.length;

    public virtual void Awake()
    {
        // Registers this instance globally; Start_Spawner and Setup_Gold_Coin_Friction reach it
        // through GameState.
        GameState.spawner_script = this;
        this.TRANS_CAMERA = this.transform;
    }

    /// <summary>
    /// Startup sequence, run as a coroutine.
    /// </summary>
    public virtual IEnumerator Start_Spawner()
    {
        this.Spawn_Coins();
        // Yields once so the restored special coins and trinkets are created on a later frame than
        // the gold grid.
        yield return new WaitForSeconds(0.01f);

        // Must come before any save: it sets the flag that lets Save_Special_Coins_In_Game write.
        this.Load_Special_Coins_In_Game();
        GameState.collections_manager_script.Load_Trinkets_In_Game();

        // The per-game-type flag is set at the end of this method, so the starter coins and gift
        // are placed only on the first run.
        if (1 == sTools.Get_Pref(GameState.game_type + "_not_a_fresh_install", 0))
        {
            yield break;
        }

        Debug.Log("Spawning new objects.");

        // Index 10 matches the default COIN_PREFAB_INDEX_NONE_GREEN; both starter coins are scaled
        // by SPECIAL_COIN_FINAL_SCALE on x and y only.
        GameObject special_coin = (GameObject)Instantiate(this.SPECIAL_COIN_PREFABS[10], this.STARTUP_LOCATION_OF_SPECIAL_COIN_01.position, Quaternion.Euler(-90f, 0f, 0f));
        float scale2 = special_coin.transform.localScale.x * this.SPECIAL_COIN_FINAL_SCALE;
        Vector3 scale_vec1 = special_coin.transform.localScale;
        scale_vec1.x = scale2;
        special_coin.transform.localScale = scale_vec1;
        float scale3 = special_coin.transform.localScale.y * this.SPECIAL_COIN_FINAL_SCALE;
        Vector3 scale_vec2 = special_coin.transform.localScale;
        scale_vec2.y = scale3;
        special_coin.transform.localScale = scale_vec2;
        GameState.spawner_script.Add_New_Special_Coin(special_coin);
        special_coin = (GameObject)Instantiate(this.SPECIAL_COIN_PREFABS[2], this.STARTUP_LOCATION_OF_SPECIAL_COIN_02.position, Quaternion.Euler(-90f, 0f, 0f));
        float scale4 = special_coin.transform.localScale.x * this.SPECIAL_COIN_FINAL_SCALE;
        Vector3 scale_vec3 = special_coin.transform.localScale;
        scale_vec3.x = scale4;
        special_coin.transform.localScale = scale_vec3;
        float scale5 = special_coin.transform.localScale.y * this.SPECIAL_COIN_FINAL_SCALE;
        Vector3 scale_vec4 = special_coin.transform.localScale;
        scale_vec4.y = scale5;
        special_coin.transform.localScale = scale_vec4;
        GameState.spawner_script.Add_New_Special_Coin(special_coin);
        // Saving works here because Load_Special_Coins_In_Game already set the loaded flag.
        GameState.spawner_script.Save_Special_Coins_In_Game();
        Quaternion quaternion = Quaternion.identity;
        // Christmas trinket prefabs are spawned with a different rotation; other game types use
        // identity.
        if (GameState.game_type == "Christmas")
        {
            quaternion = Quaternion.Euler(-90f, 0f, 180f);
        }
        GameObject trinket_prefab = GameState.collections_manager_script.COLLECTIONS_ARRAY[this.STARTUP_COLLECTIONS_ARRAY_INDEX_OF_PREFAB].A_TRINKET_PREFABS[this.STARTUP_TRINKET_ARRAY_INDEX_OF_PREFAB];
        GameObject new_trinket = (GameObject)Instantiate(trinket_prefab, this.STARTUP_LOCATION_OF_GIFT.position, quaternion);
        // Light and heavily damped, so the gift settles instead of bouncing about.
        new_trinket.rigidbody.mass = 0.05f;
        new_trinket.rigidbody.drag = 3;
        // The trinket object and its (collection, trinket) index pair go into parallel lists, then
        // are saved together.
        GameState.collections_manager_script.a_obj_trinkets_in_play_area.Push(new_trinket);
        GameState.collections_manager_script.a_indices_trinkets_in_play_area.Push(new Vector2(this.STARTUP_COLLECTIONS_ARRAY_INDEX_OF_PREFAB, this.STARTUP_TRINKET_ARRAY_INDEX_OF_PREFAB));
        GameState.collections_manager_script.Save_Trinkets_In_Game();
        sTools.Set_Pref(GameState.game_type + "_not_a_fresh_install",1);
    }

    /// <summary>
    /// Drops four special coins at the SCE_Offsets positions.
    /// </summary>
    public virtual void Special_Coins_Effect()
    {

        int coin_count = 4;
        for (int i = 0; i < coin_count; i++)
        {
            // Int Random.Range excludes the upper bound, so with the default indices this yields
            // 1..8, never the giant (9) or 10.
            int coin_type = UnityEngine.Random.Range(1, this.COIN_PREFAB_INDEX_GIANT);
            // Rerolls the GC type, leaving types 1-4 and 6-8.
            while (coin_type == this.COIN_PREFAB_INDEX_GC)
            {
                coin_type = UnityEngine.Random.Range(1, this.COIN_PREFAB_INDEX_GIANT);
            }
            GameObject coin = (GameObject)Instantiate(this.SPECIAL_COIN_PREFABS[coin_type], this.TRANS_GIANT_COIN_SPAWN.position, this.TRANS_COIN_SPAWN.rotation);
            // Only x and z come from the offset table; y stays at the giant-coin spawn height.
            Vector3 new_position = coin.transform.position;
            float value = this.SCE_Offsets[i].x;
            new_position.x = value;
            coin.transform.position = new_position;
            Vector3 new_position2 = coin.transform.position;
            value = this.SCE_Offsets[i].y;
            new_position2.z = value;
            coin.transform.position = new_position2;
            // Worked example: a unit scale becomes 1.25 on each axis; on device generation 1 or 2
            // it then becomes (1.25 + 0.25) * 0.9 = 1.35.
            float scale_x = coin.transform.localScale.x * this.SPECIAL_COIN_FINAL_SCALE;
            Vector3 new_scale = coin.transform.localScale;
            new_scale.x = scale_x;
            coin.transform.localScale = new_scale;
            float scale_y = coin.transform.localScale.y * this.SPECIAL_COIN_FINAL_SCALE;
            Vector3 new_scale2 = coin.transform.localScale;
            new_scale2.y = scale_y;
            coin.transform.localScale = new_scale2;
            float scale_z = coin.transform.localScale.z * this.SPECIAL_COIN_FINAL_SCALE;
            Vector3 new_scale3 = coin.transform.localScale;
            new_scale3.z = scale_z;
            coin.transform.localScale = new_scale3;
            if (GameState.device_generation == 1 || GameState.device_generation == 2)
            {
                coin.transform.localScale = (coin.transform.localScale + new Vector3(0.25f, 0.25f, 0.25f)) * 0.9f;
            }
            this.Add_New_Special_Coin(coin);
            Coin coin_script = (Coin)coin.GetComponent(typeof(Coin));
            coin_script.Set_Coin_Type(coin_type);
            coin_script.StartCoroutine_Auto(coin_script.Sparkle());
            // Marks the coin as not yet landed, unlike grid coins, which Spawn_Coins sets to 1.
            coin_script.touched_down = 0;
        }
    }

    /// <summary>
    /// Plays the falling cue, waits one second, then drops the giant coin with a z velocity of 1.1
    /// and saves right away so it persists.
    /// </summary>
    public virtual IEnumerator Spawn_Giant_Coin()
    {
        GameState.sound_script.play_character_sfx("giant_coin_falling");
        yield return new WaitForSeconds(1);
        GameObject coin = (GameObject)Instantiate(this.SPECIAL_COIN_PREFABS[this.COIN_PREFAB_INDEX_GIANT], this.TRANS_GIANT_COIN_SPAWN.position, this.TRANS_GIANT_COIN_SPAWN.rotation);
        float velocity_z = 1.1f;
        Vector3 new_velocity = coin.rigidbody.velocity;
        new_velocity.z = velocity_z;
        coin.rigidbody.velocity = new_velocity;
        this.Add_New_Special_Coin(coin);
        this.Save_Special_Coins_In_Game();
    }

    /// <summary>
    /// Starts a delayed kick for every gold coin, special coin and trinket, then shakes the camera
    /// object.
    /// </summary>
    public virtual IEnumerator Earthquake()
    {
        foreach (GameObject coin in this.m_gold_coins_in_game)
        {
            this.StartCoroutine_Auto(this.Apply_Earthquake_Velocity(coin));
        }
        foreach (GameObject coin in this.m_gold_coins_using_box_in_game)
        {
            this.StartCoroutine_Auto(this.Apply_Earthquake_Velocity(coin));
        }
        foreach (GameObject coin in this.m_special_coins_in_game)
        {
            this.StartCoroutine_Auto(this.Apply_Earthquake_Velocity(coin));
        }
        foreach (GameObject prize in GameState.collections_manager_script.a_obj_trinkets_in_play_area)
        {
            this.StartCoroutine_Auto(this.Apply_Earthquake_Velocity(prize));
        }
        iPhoneUtils.Vibrate();
        // The four rotations don't cancel (the x turns sum to -1, the y turns to -1), so the last
        // line resets the angles to the machine view.
        this.TRANS_CAMERA.Rotate(1f, 1f, 0f);
        yield return new WaitForSeconds(0.01f);
        this.TRANS_CAMERA.Rotate(-2f, 0f, 0f);
        yield return new WaitForSeconds(0.01f);
        this.TRANS_CAMERA.Rotate(2f, -2f, 0f);
        yield return new WaitForSeconds(0.01f);
        this.TRANS_CAMERA.Rotate(-2f, 0f, 0f);
        yield return new WaitForSeconds(0.01f);
        this.TRANS_CAMERA.eulerAngles = GameState.ingameui_script.CAMERA_ANGLE_MACHINE;
    }

    /// <summary>
    /// Drops a 3x3 block of gold coins minus its centre (8 coins, 0.1 s apart), then any bonus
    /// coins one at a time.
    /// </summary>
    public virtual IEnumerator Coin_Shower()
    {
        Transform spawn_trans = this.TRANS_COIN_SPAWN;
        Vector3 offset_location;
        offset_location = default(Vector3);
        // All shower coins start from this point, above and behind the regular spawn transform.
        offset_location.x = spawn_trans.position.x + 0.31f;
        offset_location.y = spawn_trans.position.y + 1.4f;
        offset_location.z = spawn_trans.position.z + 2.6f;
        int coins_rows = this.COIN_ROWS_PER_SHOWER;
        int i = 0;
        GameObject new_coin;
        Coin coin_script;
        Transform coin_trans;
        for (; i < this.COINS_PER_SHOWER_ROW; i++)
        {
            for (int j = 0; j < coins_rows; j++)
            {
                // Skipping (1,1) leaves a ring of eight.
                if (i == 1 && j == 1)
                {
                    continue;
                }
                new_coin = this.Spawn_Coin(offset_location, spawn_trans.rotation);
                coin_script = (Coin)new_coin.GetComponent(typeof(Coin));
                coin_script.StartCoroutine_Auto(coin_script.Arrive_From_Shower(false));
                float value = new_coin.rigidbody.velocity.z + 0.1f;
                Vector3 new_velocity = new_coin.rigidbody.velocity;
                new_velocity.z = value;
                new_coin.rigidbody.velocity = new_velocity;
                coin_trans = new_coin.transform;
                // Columns are 0.46 apart (0, 0.46, 0.92); the middle row's outer coins are pulled
                // in by 0.25 to 0.25 and 0.67.
                value = coin_trans.position.x + (float)j * 0.46f;
                Vector3 new_position = coin_trans.position;
                new_position.x = value;
                coin_trans.position = new_position;
                Vector3 shift_a;
                Vector3 shift_b;
                if (i == 1)
                {
                    if (j == 0)
                    {
                        value = coin_trans.position.x + 0.25f;
                        shift_a = coin_trans.position;
                        shift_a.x = value;
                        coin_trans.position = shift_a;
                    }
                    else if (j == 2)
                    {
                        value = coin_trans.position.x - 0.25f;
                        shift_b = coin_trans.position;
                        shift_b.x = value;
                        coin_trans.position = shift_b;
                    }
                }
                // Rows step 0.25 in z.
                value = coin_trans.position.z + (float)i * 0.25f;
                new_position = coin_trans.position;
                new_position.z = value;
                coin_trans.position = new_position;
                yield return new WaitForSeconds(0.1f);
            }
        }
        i = 0;
        // Extra coins equal the selected bonus amount minus the base amount at index 0, so the
        // base tier adds none.
        while (i < GameState.bonus_coin_shower_amount[GameState.coin_shower_bonus_index] - GameState.bonus_coin_shower_amount[0])
        {
            yield return new WaitForSeconds(0.2f);
            new_coin = this.Spawn_Coin(offset_location, spawn_trans.rotation);
            coin_script = (Coin)new_coin.GetComponent(typeof(Coin));
            coin_script.StartCoroutine_Auto(coin_script.Arrive_From_Shower(true));
            coin_trans = new_coin.transform;
            // Bonus coins scatter randomly over the block's footprint: x in [0, 0.92), z in [0,
            // 0.5).
            float random_value = coin_trans.position.x + UnityEngine.Random.Range(0f, 0.92f);
            Vector3 new_position3 = coin_trans.position;
            new_position3.x = random_value;
            coin_trans.position = new_position3;
            random_value = coin_trans.position.z + UnityEngine.Random.Range(0f, 0.5f);
            Vector3 new_position4 = coin_trans.position;
            new_position4.z = random_value;
            coin_trans.position = new_position4;
            i++;
        }
    }

    /// <summary>
    /// Picks a gold prefab at random, instantiates it and files it in the matching list.
    /// </summary>
    public virtual GameObject Spawn_Coin(Vector3 location, Quaternion rotation_to_use)
    {
        GameObject prefab;
        // Int range -1..generation-1: one value in (generation + 1) gives the box prefab, e.g. 1
        // in 3 on generation 2 and 1 in 2 on generation 1.
        int random_val = UnityEngine.Random.Range(-1, GameState.device_generation);
        if (random_val == -1)
        {
            prefab = this.PREFAB_GOLD_COIN_W_BOX;
        }
        else
        {
            prefab = this.PREFAB_GOLD_COIN;
        }
        GameObject coin = (GameObject)Instantiate(prefab, location, rotation_to_use);
        if (GameState.device_generation == 1 || GameState.device_generation == 2)
        {
            // The enlarged scale is built from the prefab's scale, not from the instance's.
            coin.transform.localScale = (prefab.transform.localScale + new Vector3(0.25f, 0.25f, 0.25f)) * 0.95f;
        }

        // The list follows the same random_val test that chose the prefab, so list membership
        // matches the collider type.
        this.Add_New_Gold_Coin(coin, random_val == -1);
		return coin;
	}

	/// <summary>
	/// Skips destroyed objects, both at start and after the wait.
	/// </summary>
	public virtual IEnumerator Apply_Earthquake_Velocity(GameObject coin)
	{
		if (!(bool)coin)
		{
			yield break;
		}
		// Delay grows with distance behind MAX_Z: a coin at z = -1.7 is 2.0 away and waits 0.3 s,
		// so the kick ripples across the bed.
		float distance_from_coin_drop_area = this.MAX_Z_FOR_QUAKE - coin.transform.position.z;
		// Coins at or below MIN_Z (-2.1) are never kicked; the check is repeated after the wait
		// because the coin may have moved.
		if (!(coin.transform.position.z - this.MIN_Z_FOR_QUAKE <= 0))
		{
			yield return new WaitForSeconds(distance_from_coin_drop_area * 0.15f);
			if ((bool)coin)
			{
				if (!(coin.transform.position.z - this.MIN_Z_FOR_QUAKE <= 0))
				{
					coin.rigidbody.velocity = coin.rigidbody.velocity + this.EARTH_QUAKE_VELOCITY;
				}
			}
		}
	}

	/// <summary>
	/// List choice decides which friction and conversion passes see the coin.
	/// </summary>
	public virtual void Add_New_Gold_Coin(GameObject coin, bool using_box_collider)
	{
		if (using_box_collider)
		{
			this.m_gold_coins_using_box_in_game.Push(coin);
		}
		else
		{
			this.m_gold_coins_in_game.Push(coin);
		}
	}

	public virtual void Add_New_Special_Coin(GameObject coin)
	{
		this.m_special_coins_in_game.Push(coin);
	}

	/// <summary>
	/// Sets dynamic friction on all gold coins from the first threshold the coin count is below.
	/// Example: 58 coins on generation 2 becomes 63, below 65, so level 1 and friction 0.15.
	/// </summary>
	public virtual void Setup_Gold_Coin_Friction()
	{
		int total_coins_handicapped = 0;
		// Older device generations are handled as if more coins were present, reaching
		// low-friction levels sooner.
		if (GameState.device_generation == 2)
		{
			total_coins_handicapped = 5;
		}
		if (GameState.device_generation == 1)
		{
			total_coins_handicapped = 10;
		}
		int amount_of_coins = GameState.spawner_script.Get_Total_Coins() + total_coins_handicapped;
		for (int i = 0; i < this.m_friction_levels.Length; i++)
		{
			// Keep scanning while the count is at or above this threshold; at 100 or more no level
			// matches and nothing changes.
			if (amount_of_coins >= this.m_friction_levels[i])
			{
				continue;
			}
			// Returns with no work when the level is unchanged, so repeated calls are cheap.
			if (i == this.m_friction_level)
			{
				return;
			}
			if (i != this.m_friction_level)
			{
				Coin coin = null;
				foreach (GameObject gold_coin in this.m_gold_coins_using_box_in_game)
				{
					// Destroyed entries are skipped; special coins are never touched here.
					if (!(bool)gold_coin)
					{
					}
					else
					{
						coin = (Coin)gold_coin.GetComponent(typeof(Coin));
						coin.Set_Coin_Dynamic_Friction(this.m_friction_values[i]);
					}
				}
				foreach (GameObject gold_coin in this.m_gold_coins_in_game)
				{
					if (!(bool)gold_coin)
					{
					}
					else
					{
						coin = (Coin)gold_coin.GetComponent(typeof(Coin));
						coin.Set_Coin_Dynamic_Friction(this.m_friction_values[i]);
					}
				}
				this.m_friction_level = i;
				break;
			}
		}
	}

	/// <summary>
	/// Replaces one gold coin with a special coin of a random allowed type or the given type,
	/// animates it and saves.
	/// </summary>
	public virtual IEnumerator Convert_Random_Coin_To_Special(bool random, int coin_type)
	{
		int coin_type_to_use = default(int);
		if (random)
		{
			int gc_index = this.COIN_PREFAB_INDEX_GC;
			int xp15_index = this.COIN_PREFAB_INDEX_15XP;
			int xp30_index = this.COIN_PREFAB_INDEX_30XP;
			int xp50_index = this.COIN_PREFAB_INDEX_50XP;
			int giant_index = this.COIN_PREFAB_INDEX_GIANT;
			int none_green_index = this.COIN_PREFAB_INDEX_NONE_GREEN;
			// Setting an index to 0 removes its exclusion, since num is never 0 inside the loop;
			// reaching the 15 XP level also unlocks index 10.
			if (Progression.current_level >= Progression.min_level_15_xp_coin)
			{
				none_green_index = 0;
				xp15_index = 0;
			}
			if (Progression.current_level >= Progression.min_level_30_xp_coin)
			{
				xp30_index = 0;
			}
			if (Progression.current_level >= Progression.min_level_50_xp_coin)
			{
				xp50_index = 0;
			}
			int num = 0;
			while (num == 0)
			{
				// Draws from 1..Length-1 and redraws on any excluded index. Giant and GC are
				// always excluded.
				num = UnityEngine.Random.Range(1, this.SPECIAL_COIN_PREFABS.Length);
				if (num == giant_index)
				{
					num = 0;
				}
				else if (num == gc_index)
				{
					num = 0;
				}
				else if (num == none_green_index)
				{
					num = 0;
				}
				else if (num == xp15_index)
				{
					num = 0;
				}
				else if (num == xp30_index)
				{
					num = 0;
				}
				else if (num == xp50_index)
				{
					num = 0;
				}
			}
			coin_type_to_use = num;
		}
		else
		{
			coin_type_to_use = coin_type;
		}
		GameObject coin = null;
		// Plain-prefab coins are preferred; the box list is used only when the plain list is
		// empty.
		if (this.m_gold_coins_in_game.length > 0)
		{
			int random_index = UnityEngine.Random.Range(0, this.m_gold_coins_in_game.length);
			coin = (GameObject)this.m_gold_coins_in_game[random_index];
			// Coins with |x| above 0.75 count as on the edge, and a nearer one is searched for; if
			// none is found, coin is null and nothing is converted.
			if (!(Mathf.Abs(coin.transform.position.x) <= 0.75))
			{
				coin = (GameObject)this.Find_Coin_Not_On_Edge(random_index, true);
			}
		}
		else if (this.m_gold_coins_using_box_in_game.length > 0)
		{
			int random_box_index = UnityEngine.Random.Range(0, this.m_gold_coins_using_box_in_game.length);
			coin = (GameObject)this.m_gold_coins_using_box_in_game[random_box_index];
			if (!(Mathf.Abs(coin.transform.position.x) <= 0.75))
			{
				coin = (GameObject)this.Find_Coin_Not_On_Edge(random_box_index, false);
			}
		}
		if ((bool)coin)
		{
			GameObject coin_new = null;
			// The new coin takes the old one's position and rotation before the old one is
			// removed.
			coin_new = (GameObject)Instantiate(this.SPECIAL_COIN_PREFABS[coin_type_to_use], coin.transform.position, coin.transform.rotation);
			if (GameState.device_generation == 1 || GameState.device_generation == 2)
			{
				coin_new.transform.localScale = (coin_new.transform.localScale + new Vector3(0.25f, 0.25f, 0.25f)) * 0.9f;
			}
			this.Remove_Coin(coin);
			this.Add_New_Special_Coin(coin_new);
			Coin coin_script = (Coin)coin_new.GetComponent(typeof(Coin));
			coin_script.Set_Coin_Type(coin_type_to_use);
			coin_script.StartCoroutine_Auto(coin_script.Sparkle());
			GameState.sound_script.play_character_sfx("create_special_coin");
			// Three 1.08 steps on x and y (about 1.26 total), one every 0.01 s; steps are skipped
			// without waiting if the coin is gone.
			for (int i = 0; i < 3; i++)
			{
				if ((bool)coin_new)
				{
					float value = coin_new.transform.localScale.x * this.INCREMENTAL_SPECIAL_SCALE;
					Vector3 new_scale = coin_new.transform.localScale;
					new_scale.x = value;
					coin_new.transform.localScale = new_scale;
					value = coin_new.transform.localScale.y * this.INCREMENTAL_SPECIAL_SCALE;
					Vector3 new_scale2 = coin_new.transform.localScale;
					new_scale2.y = value;
					coin_new.transform.localScale = new_scale2;
					yield return new WaitForSeconds(0.01f);
				}
			}
			this.Save_Special_Coins_In_Game();
		}
	}

	/// <summary>
	/// Scans forward from original_index with wrap-around, at most 20 steps per list, for a coin
	/// with |x| up to 0.75; returns null if none.
	/// </summary>
	public virtual object Find_Coin_Not_On_Edge(int original_index, bool pentagon_list)
	{
		int start_index = original_index;
		int tries = 0;
		GameObject lookat;
		if (pentagon_list)
		{
			// Only runs when the caller's index came from the plain list.
			while (tries < 20)
			{
				tries++;
				start_index++;
				if (start_index >= this.m_gold_coins_in_game.length)
				{
					start_index = 0;
				}
				if (start_index == original_index)
				{
					break;
				}
				lookat = (GameObject)this.m_gold_coins_in_game[start_index];
				if (!(Mathf.Abs(lookat.transform.position.x) <= 0.75))
				{
					continue;
				}
				return this.m_gold_coins_in_game[start_index];
			}
		}
		// Falls through to the box list, restarting from original_index even if that index
		// belonged to the plain list.
		tries = 0;
		if (this.m_gold_coins_using_box_in_game.length > 0)
		{
			start_index = original_index;
			while (tries < 20)
			{
				tries++;
				start_index++;
				if (start_index >= this.m_gold_coins_using_box_in_game.length)
				{
					start_index = 0;
				}
				if (start_index == original_index)
				{
					break;
				}
				lookat = (GameObject)this.m_gold_coins_using_box_in_game[start_index];
				if (!(Mathf.Abs(lookat.transform.position.x) <= 0.75))
				{
					continue;
				}
				return this.m_gold_coins_using_box_in_game[start_index];
			}
		}
		return null;
	}

	/// <summary>
	/// Picks uniformly from the plain-prefab gold list only.
	/// </summary>
	public virtual GameObject Get_Random_Gold_Coin_Index()
	{
		int random_index = UnityEngine.Random.Range(0, this.m_gold_coins_in_game.length);
		return (GameObject)this.m_gold_coins_in_game[random_index];
	}

	/// <summary>
	/// Lays out the starting gold coins: a square grid of box-collider coins, then two shorter
	/// staggered rows of plain coins behind it.
	/// </summary>
	public virtual void Spawn_Coins()
	{
		Transform spawn_trans = this.TRANS_COIN_SPAWN;
		// Default layout: 36 box coins in a 6x6 grid (indices 0-35), 5 plain coins in the next row
		// (36-40) and 4 in the last (41-44).
		int shortside_max = 6;
		int count = 45;
		int enter = 36;
		int row0 = 41;
		int row2 = 45;
		float gap = 0.31f;
		Vector3 offsetmod;
		offsetmod = default(Vector3);
		float base_scale = 0.9f;
		Vector3 offsetnocube = new Vector3(0f, 0f, 0f);
		Vector3 offsetcube = this.PREFAB_GOLD_COIN.transform.localScale;
		Vector3 offsetboxcube = this.PREFAB_GOLD_COIN_W_BOX.transform.localScale;
		float extragap_start = 0;
		float extragap_end = 0;
		// Christmas drops one coin from the middle row (4 there), shifts that row by half a gap
		// and shrinks the back rows' scale to 0.9 + 0.05 - 0.1 = 0.85.
		if (GameState.game_type == "Christmas")
		{
			extragap_start = gap * 0.5f;
			extragap_end = -0.1f;
			count = 44;
			row0 = 40;
			row2 = 44;
		}
		// Generation 1 or 2 overrides Christmas: a 5x5 box grid (25), 4 then 3 plain coins, a 0.38
		// gap and 0.25 added to the scale.
		if (GameState.device_generation == 1 || GameState.device_generation == 2)
		{
			extragap_end = 0;
			extragap_start = 0;
			shortside_max = 5;
			count = 32;
			enter = 25;
			row0 = 29;
			row2 = 32;
			gap = 0.38f;
			offsetnocube = new Vector3(0.25f, 0.25f, 0.25f);
		}
		for (int i = 0; i < count; i++)
		{
			GameObject prefab = null;
			int gen = GameState.device_generation;
			int rand = UnityEngine.Random.Range(-1, gen);
			bool wcube = false;
			// wcube controls both the prefab and the list the coin goes into.
			if (i < enter)
			{
				offsetmod = offsetboxcube + offsetnocube;
				prefab = this.PREFAB_GOLD_COIN_W_BOX;
				wcube = true;
			}
			else
			{
				offsetmod = offsetcube + offsetnocube;
				prefab = this.PREFAB_GOLD_COIN;
			}
			GameObject coin = (GameObject)Instantiate(prefab, spawn_trans.position, spawn_trans.rotation);
			this.Add_New_Gold_Coin(coin, wcube);
			Transform coin_trans = coin.transform;
			Coin coin_script;
			float x;
			Vector3 position;
			float z;
			Vector3 position2;
			int random_angle;
			Vector3 eulerAngles;
			int random_angle2;
			Vector3 eulerAngles2;
			int random_angle3;
			Vector3 eulerAngles3;
			if (i < enter)
			{
				// Column i % width, row i / width: with the default 6 and 0.31, i = 14 lands at
				// column 2, row 2, offset 0.62 in x and z.
				x = coin_trans.position.x + (float)(i % shortside_max) * gap;
				position = coin_trans.position;
				position.x = x;
				coin_trans.position = position;
				z = coin_trans.position.z + (float)(i / shortside_max) * gap;
				position2 = coin_trans.position;
				position2.z = z;
				coin_trans.position = position2;
				// suffle coins
				random_angle = UnityEngine.Random.Range(0, 360);
				eulerAngles = coin_trans.eulerAngles;
				eulerAngles.z = random_angle;
				coin_trans.eulerAngles = eulerAngles;
				// Scale comes from the prefab's scale (plus any device extra) times 0.9, replacing
				// the instance scale.
				coin_trans.localScale = offsetmod * base_scale;
			}
			else if (i < row0)
			{
				int i_a = i - enter;
				// Half a gap of stagger puts these coins between the grid columns; z sits at width
				// * gap less 0.2 gap, 5.8 gaps by default.
				float x2 = coin_trans.position.x + ((float)(i_a % shortside_max) * gap + 0.5f * gap + extragap_start);
				position = coin_trans.position;
				position.x = x2;
				coin_trans.position = position;
				z = coin_trans.position.z + ((float)shortside_max * gap - gap * 0.2f);
				position2 = coin_trans.position;
				position2.z = z;
				coin_trans.position = position2;
				// suffle coins
				random_angle2 = UnityEngine.Random.Range(0, 360);
				eulerAngles2 = coin_trans.eulerAngles;
				eulerAngles2.z = random_angle2;
				coin_trans.eulerAngles = eulerAngles2;
				coin_trans.localScale = offsetmod * (base_scale + 0.05f + extragap_end);
			}
			else if (i < row2)
			{
				int j = i - row0;
				// Last row: columns start one gap in and use width - 1 as modulus, with z at 6.8
				// gaps by default.
				float x3 = coin_trans.position.x + ((float)(j % (shortside_max - 1)) * gap + gap);
				position = coin_trans.position;
				position.x = x3;
				coin_trans.position = position;
				z = coin_trans.position.z + ((float)(shortside_max + 1) * gap - gap * 0.2f);
				position2 = coin_trans.position;
				position2.z = z;
				coin_trans.position = position2;
				// suffle coins
				random_angle3 = UnityEngine.Random.Range(0, 360);
				eulerAngles3 = coin_trans.eulerAngles;
				eulerAngles3.z = random_angle3;
				coin_trans.eulerAngles = eulerAngles3;
				coin_trans.localScale = offsetmod * (base_scale + 0.05f + extragap_end);
			}
			coin_script = (Coin)coin.GetComponent(typeof(Coin));
			// Grid coins start as already landed.
			coin_script.touched_down = 1;
		}
	}

	/// <summary>
	/// Writes each live special coin's type and x/z under compact indices 0..cnt-1, so destroyed
	/// entries leave no gaps, then writes the count.
	/// </summary>
	public virtual void Save_Special_Coins_In_Game()
	{
		if (!this.m_loaded_special_coins)
		{
			return;
		}
		int cnt = 0;
		for (int i = 0; i < this.m_special_coins_in_game.length; i++)
		{
			GameObject coin = (GameObject)this.m_special_coins_in_game[i];
			if (!(bool)coin)
			{
				continue;
			}
			cnt++;
			Coin coin_script = (Coin)coin.GetComponent(typeof(Coin));
			Transform coin_trans = coin.transform;
			PlayerPrefs.SetInt(GameState.game_type + "_s_sp_coin_type" + (cnt - 1), coin_script.m_coin_type);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_sp_coin_x" + (cnt - 1), coin_trans.position.x);
			PlayerPrefs.SetFloat(GameState.game_type + "_s_sp_coin_z" + (cnt - 1), coin_trans.position.z);
		}
		// Load reads only up to this count, so stale keys above it from an earlier, larger save
		// are ignored.
		PlayerPrefs.SetInt(GameState.game_type + "_sp_coins_saved", cnt);
	}

	/// <summary>
	/// Recreates saved special coins and enables saving.
	/// </summary>
	public virtual void Load_Special_Coins_In_Game()
	{
		this.m_loaded_special_coins = true;
		int total_cnt = sTools.Get_Pref(GameState.game_type + "_sp_coins_saved", 0);
		for (int i = 0; i < total_cnt; i++)
		{
			// A missing type key falls back to type 1.
			int coin_type = sTools.Get_Pref(GameState.game_type + "_s_sp_coin_type" + i, 1);
			GameObject coin = (GameObject)Instantiate(this.SPECIAL_COIN_PREFABS[coin_type], this.TRANS_COIN_SPAWN.position, this.TRANS_COIN_SPAWN.rotation);
			this.Add_New_Special_Coin(coin);
			Transform coin_transform = coin.transform;
			Coin coin_script;
			float value;
			// Giant coins keep their prefab scale; others get the 1.25 x/y enlargement and the
			// device adjustment.
			if (coin_type != this.COIN_PREFAB_INDEX_GIANT)
			{
				value = coin_transform.localScale.x * this.SPECIAL_COIN_FINAL_SCALE;
				Vector3 new_scale = coin_transform.localScale;
				new_scale.x = value;
				coin_transform.localScale = new_scale;
				value = coin_transform.localScale.y * this.SPECIAL_COIN_FINAL_SCALE;
				Vector3 new_scale2 = coin_transform.localScale;
				new_scale2.y = value;
				coin_transform.localScale = new_scale2;
				if (GameState.device_generation == 1 || GameState.device_generation == 2)
				{
					coin_transform.localScale = (coin_transform.localScale + new Vector3(0.25f, 0.25f, 0.25f)) * 0.9f;
				}
			}
			float saved_value = sTools.Get_Pref(GameState.game_type + "_s_sp_coin_x" + i, 0f);
			Vector3 new_position = coin_transform.position;
			new_position.x = saved_value;
			coin_transform.position = new_position;
			// Height isn't saved; every restored coin is placed at y = 0.17.
			float height = 0.17f;
			Vector3 new_position2 = coin_transform.position;
			new_position2.y = height;
			coin_transform.position = new_position2;
			saved_value = sTools.Get_Pref(GameState.game_type + "_s_sp_coin_z" + i, 0f);
			Vector3 new_position3 = coin_transform.position;
			new_position3.z = saved_value;
			coin_transform.position = new_position3;
			if (coin_type == this.COIN_PREFAB_INDEX_GIANT)
			{
				coin_script = (Coin)coin.GetComponent(typeof(Coin));
				// Only giant coins are flagged as landed on load.
				coin_script.touched_down = 1;
			}
			// Saved positions outside the load box are discarded.
			this.Destroy_If_Out_Of_Bounds(coin_transform);
		}
	}

	public virtual void GetCoinTypeIndex(GameObject go)
	{
	}

	/// <summary>
	/// Tests each axis against the LOAD bounds and removes the coin if any axis fails.
	/// </summary>
	public virtual void Destroy_If_Out_Of_Bounds(Transform coin_transform)
	{
		bool out_of_bounds = false;
		// Written as !(v <= max) so a NaN coordinate also counts as out of bounds.
		if (coin_transform.position.x < this.LOAD_MIN_X || !(coin_transform.position.x <= this.LOAD_MAX_X))
		{
			out_of_bounds = true;
		}
		if (coin_transform.position.y < this.LOAD_MIN_Y || !(coin_transform.position.y <= this.LOAD_MAX_Y))
		{
			out_of_bounds = true;
		}
		if (coin_transform.position.z < this.LOAD_MIN_Z || !(coin_transform.position.z <= this.LOAD_MAX_Z))
		{
			out_of_bounds = true;
		}
		if (out_of_bounds)
		{
			this.Remove_Coin(coin_transform.gameObject);
		}
	}
}
