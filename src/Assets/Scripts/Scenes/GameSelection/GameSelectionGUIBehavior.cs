/*
 * Drives the game-selection screen's on-screen stats and buttons. Each frame it asks the camera
 * behavior which game model is nearest the camera. When that changes, it shows that game's GUI
 * objects, looks up its play button, and refreshes coin, XP, level and prize text from stored
 * prefs. A button acts only when a touch begins and ends on the same object; playing stores the
 * game type in a persistent object and loads the "Loading" scene. Start decides once from prefs
 * whether the Easter and Valentines machines are locked. The rotator behavior stamps
 * timeSinceUserLastSwiped, which drives the arrow hints.
 */
using UnityEngine;
using System;

[Serializable]
public class GameSelectionGUIBehavior : MonoBehaviour
{
public TextMesh coinsTextAmount;
public TextMesh levelTextAmount;
public TextMesh prizeCollectionTextAmount;
public TextMesh totalXPTextAmount;
public TextMesh totalLevelTextAmount;
public TextMesh coinRegenOfflineAmount;
public TextMesh coinRegenOnlineAmount;
public GameObject[] guiGameSpecificObjects;
public GameObject[] locked_machine_objects;
public TextMesh locked_machine_text;
/// <summary>
/// Set once in Start by lock_easter_machine; it gates the Easter icon in DoButtonAction and the
/// locked_machine_objects display in UpdateStats.
/// </summary>
bool is_easter_machine_locked = false;
bool is_valentines_machine_locked = false;
public GameObject valentine_icon;
public GameObject easter_icon;
public GameObject christmas_icon;
public GameSelectionGameModelRotatorBehavior m_model_rotator;
public GameObject distributePointsButton;
public GameObject distributePointsBackButton;
public GameObject easter_button;
public GameObject[] easter_locked_objects;
public GameObject valentine_button;
public GameObject[] valentine_locked_objects;
public GameObject buy_it_now_valentines_button;
public GameObject buy_it_now_easter_button;
public GameObject pointDistributionPopup;
public bool pointDistributionPopupIsDisplaying = false;
public GameObject audioSource; 
public GameObject[] arrowObjects;
/// <summary>
/// Holds the time of the last swipe rather than an elapsed span; arrows appear once 3 seconds have
/// passed since it.
/// </summary>
public float timeSinceUserLastSwiped = 0.0f;
float timeElapsedToShowArrows = 3.0f;
float timeBetweenBlinks = 0.8f;
float timeSinceLastBlink = 0.0f;
/// <summary>
/// 0 means hidden and waiting for the swipe timeout, 1 means shown, 2 means hidden between blinks;
/// states 1 and 2 swap every 0.8 seconds.
/// </summary>
int arrowState = 0;


GameObject playButton;
GameObject closestGameModel;
[NonSerialized]
public bool closestGameModelChanged;
string closestGameModelGameType;
/// <summary>
/// The object hit when the current touch began, compared against the object hit on release.
/// </summary>
GameObject last_button_touched;
int tj_points_user_can_spend = 0; 
int cp_points_user_can_spend = 0;
bool show_hide_flag_tj_button = false;
bool show_hide_flag_cp_button = false;
PersistentGameSelected gameselected;
public GameObject GAMESELECTED_PREFAB;
/// <summary>
/// Floats so the ratio in UpdateStats is not integer division; GetPrizeStats overwrites both before
/// they are read.
/// </summary>
float current_num_prizes = 2;
float total_num_prizes = 3;
public GameObject OBJ_T_BOUGHT_COINS_MESSAGE;
public TextMesh TEXT_BOUGHT_COINS_MESSAGE;
public virtual void  Start (){
	// The persistent object keeps the "(Clone)" suffix from an earlier Instantiate, so it is found
	// by that name and only created when absent.
	GameObject pgs = GameObject.Find("PersistentGameSelected(Clone)");
	if (!pgs)
		pgs = (GameObject) Instantiate(GAMESELECTED_PREFAB);
	
	gameselected = (PersistentGameSelected)pgs.GetComponent("PersistentGameSelected");
	if (!gameselected)
		Debug.Log("Could not find PersistentGameSelected");	
	timeSinceUserLastSwiped = Time.time;
	// Must run before lock_valentine_machine, which reads the free_valentines_machine flag this
	// writes.
	check_free_unlock_valentine();
	lock_easter_machine();
	lock_valentine_machine();
	check_for_free_100_coins_xmas();
}
public virtual void  Update (){
	UpdateClosestGameModelReference();
	UpdateStats();
	UpdateGameLogo();
	CheckForButtonPresses();
	UpdateArrowBlinking();
}

/// <summary>
/// Example: with no swipe for 3 seconds, state goes 0 to 1 (arrows on), then after 0.8 s to 2
/// (off), then back to 1, until a new swipe drops it to 0.
/// </summary>
public virtual void  UpdateArrowBlinking (){
	if(arrowState == 0){
		//display nothing
		for(int i = 0; i < arrowObjects.Length; i++)
			arrowObjects[i].active = false;
		if(Time.time - timeSinceUserLastSwiped >= timeElapsedToShowArrows)
			arrowState = 1;
		// Kept current while waiting so the first shown phase lasts a full 0.8 seconds.
		timeSinceLastBlink = Time.time;
	}
	else if(arrowState == 1){
		// The arrows are still set active this frame; state 0 hides them on the next one.
		if(Time.time - timeSinceUserLastSwiped < timeElapsedToShowArrows)
			arrowState = 0;
		if(Time.time - timeSinceLastBlink >= timeBetweenBlinks){
			timeSinceLastBlink = Time.time;
			arrowState = 2;
		}
		for(int i = 0; i < arrowObjects.Length; i++)
			arrowObjects[i].active = true;
	}else if(arrowState == 2){
		if(Time.time - timeSinceUserLastSwiped < timeElapsedToShowArrows)
			arrowState = 0;
		if(Time.time - timeSinceLastBlink >= timeBetweenBlinks){
			timeSinceLastBlink = Time.time;
			arrowState = 1;
		}
		for(int i = 0; i < arrowObjects.Length; i++)
			arrowObjects[i].active = false;
	}
}
void  CheckForButtonPresses (){
	// This only checks for buttons, but not the scene models.
	if (InputTools.Get_Touch_Count() > 0)
	{
		// In editor testing the touch stays default-constructed and is handed to InputTools as is.
		Touch touch = new Touch();
		if(GameState.testing_in_editor == false)
			touch = Input.GetTouch(0);

		Ray CheckRaycast = Camera.main.ScreenPointToRay(InputTools.Get_Position(touch));
		if(InputTools.Phase_is_Began(touch))	
		{
			if(InputTools.Raycast_Hit_Something(touch))
			{
				last_button_touched = InputTools.hit_object;
			}
		}else if(InputTools.Phase_is_Ended(touch))
		{
			// A release over a different object than the press does nothing.
			if(InputTools.Raycast_Hit_Something(touch) && last_button_touched == InputTools.hit_object)
				DoButtonAction(last_button_touched);
		}
	}
}
void  DoButtonAction ( GameObject button_pressed  ){
	//The below if statement uses the distance from the front model as a hack to ensure the correct game is started
	//per button (for instance, when valentine's is in front, the button with the valentines name will work).
	if(button_pressed == playButton || (button_pressed == valentine_icon && closestGameModelGameType == "Valentines" && is_valentines_machine_locked == false && did_not_moved_too_far()) ||  (button_pressed == easter_icon && closestGameModelGameType == "Easter" && is_easter_machine_locked == false && did_not_moved_too_far()) || (button_pressed == christmas_icon && closestGameModelGameType == "Christmas" &&  did_not_moved_too_far()))
	{
		load_closest_icon();		
	}else if(button_pressed == buy_it_now_easter_button){
			easter_buy_it_now(); 
	}else if(button_pressed == buy_it_now_valentines_button)
	{
		valentines_buy_it_now();
	}
}
void  load_closest_icon (){
	gameselected.game_selected = closestGameModelGameType;
	Application.LoadLevel("Loading");
}
/// <summary>
/// Returns true when the rotator's local y angle lies within 7 degrees of any of the three stop
/// angles; with Valentines at 150, angles 143 to 157 pass and 160 fails.
/// </summary>
bool  did_not_moved_too_far (){
	float dx = 7; 
	if(m_model_rotator.transform.localEulerAngles.y >= m_model_rotator.CHRISTMAS_ICON_POS_Y - dx && m_model_rotator.transform.localEulerAngles.y <= m_model_rotator.CHRISTMAS_ICON_POS_Y + dx||
	   (m_model_rotator.transform.localEulerAngles.y >= m_model_rotator.VALENTINE_ICON_POS_Y - dx && m_model_rotator.transform.localEulerAngles.y <= m_model_rotator.VALENTINE_ICON_POS_Y + dx) ||
	   (m_model_rotator.transform.localEulerAngles.y >= m_model_rotator.EASTER_ICON_POS_Y - dx && m_model_rotator.transform.localEulerAngles.y <= m_model_rotator.EASTER_ICON_POS_Y + dx))
		return true; 
	return false;
}
void  UpdateClosestGameModelReference (){
	GameSelectionCameraBehavior gscb = (GameSelectionCameraBehavior)Camera.main.GetComponent(typeof(GameSelectionCameraBehavior));
	if(!gscb) Debug.Log("Could not get script.");
	else{
		GameObject newClosestGameModel = gscb.FindClosestGameModelToCamera();
		if(newClosestGameModel != closestGameModel)
		{
			closestGameModel = newClosestGameModel;
			closestGameModelChanged = true; 
			// Drops the model name's last five characters, so the result must equal one of the
			// strings compared elsewhere, such as "Easter".
			closestGameModelGameType = closestGameModel.name.Substring(0, closestGameModel.name.Length - 5); 
		}
		else{
			closestGameModelChanged = false;
		}			
	}
}
void  UpdateGameLogo (){	
	if(!closestGameModelChanged)
		return;
	foreach(GameObject go in guiGameSpecificObjects)
	{
		// The first three characters of each object's name are skipped and the rest must equal the
		// game type.
		if(go.name.Substring(3) == closestGameModelGameType)
		{
			go.SetActiveRecursively(true);
			// GameObject.Find only returns active objects, so the lookup comes after the group is
			// activated.
			playButton = GameObject.Find(closestGameModelGameType + "PlayButton");
		}else
			go.SetActiveRecursively(false);
	}
}
public virtual void UpdateStats(){
	if(!closestGameModelChanged)
		return;
	// GameState is pointed at the game in front before the bonus indexes and regen coins are
	// computed.
	GameState.game_type = closestGameModelGameType; 
	GameState.Set_All_Bonus_Indexes();
	// The second argument is each game's starting coin count when no pref exists yet; other game
	// types leave the coin text unchanged.
	if(closestGameModelGameType == "Christmas")
		coinsTextAmount.text = ((GameState.CalculateCoinsGainedFromRegenRate() + sTools.Get_Pref(closestGameModelGameType + "_total_coins", 40)).ToString());
	else if(closestGameModelGameType == "Easter")
		coinsTextAmount.text = ((GameState.CalculateCoinsGainedFromRegenRate() + sTools.Get_Pref(closestGameModelGameType + "_total_coins", 200)).ToString());
	else if(closestGameModelGameType == "Valentines")
		coinsTextAmount.text = ((GameState.CalculateCoinsGainedFromRegenRate() + sTools.Get_Pref(closestGameModelGameType + "_total_coins", 125)).ToString());
	//Calculate Total XP -x 3
	int total_xp = sTools.Get_Pref("Christmas_current_xp", 0);
	total_xp += sTools.Get_Pref("Valentines_current_xp", 0);
	total_xp += sTools.Get_Pref("Easter_current_xp", 0);
	totalXPTextAmount.text = total_xp.ToString();
	
	//retrieve and display xp from prefs... current_level xp
	int current_xp = sTools.Get_Pref(closestGameModelGameType + "_current_xp", 0);
	//Convert
	levelTextAmount.text = ConvertXpToLevel(current_xp).ToString();
	
	//Calculate Total Levels - x 3
	int total_levels = ConvertXpToLevel(sTools.Get_Pref("Christmas_current_xp", 1));
	total_levels += ConvertXpToLevel(sTools.Get_Pref("Valentines_current_xp", 1));
	total_levels += ConvertXpToLevel(sTools.Get_Pref("Easter_current_xp", 1));
	totalLevelTextAmount.text = total_levels.ToString();	
	
	GetPrizeStats();
	// Example: 2 of 3 gives "66.66667", the dot is at index 2, so "66.6" is kept and "%" appended;
	// a whole value such as "25" has no dot and is kept whole.
	string percent = ((current_num_prizes/total_num_prizes)*100).ToString();
	int dotIndex = percent.IndexOf(".");
	if (dotIndex > 0)
		prizeCollectionTextAmount.text = percent.Substring(0,dotIndex+2);
	else
		prizeCollectionTextAmount.text = percent;
	prizeCollectionTextAmount.text = prizeCollectionTextAmount.text + "%";
	coinRegenOfflineAmount.text = "1 coin per " + GameState.Get_Offline_Regen_Rate() + " min.";
	coinRegenOnlineAmount.text = "1 coin per " + GameState.Get_Online_Regen_Rate() + " sec.";
	// The locked_machine_objects are turned off while the front machine is locked and on
	// otherwise.
	if((closestGameModelGameType == "Easter" && is_easter_machine_locked == true) || (closestGameModelGameType == "Valentines" && is_valentines_machine_locked == true))
		foreach(GameObject go in locked_machine_objects)
			go.active = false;
	else
		foreach(GameObject go in locked_machine_objects)
			go.active = true;
}
/// <summary>
/// Runs Progression's calculation on its shared static state and reads the level back, so each call
/// overwrites what the previous call left there.
/// </summary>
int ConvertXpToLevel(int current_xp){
	Progression.Loading_Determine_Level_And_Level_Reqs(current_xp);
	return Progression.current_level;
}
void GetPrizeStats(){
	// Four collectables per bonus, nine bonuses (eight for Valentines), each counted up to level
	// 6, so the total is 4*9*6 = 216, or 192 for Valentines.
	int game_num = 0;
	int chest_size = 4;
	int bonus_game_size = 6;
	int number_of_bonuses = 9;
	current_num_prizes = 0;
	if(closestGameModelGameType == "Valentines")
		number_of_bonuses = 8;
	for(int i = 0; i < chest_size * number_of_bonuses ; i++)
	{
		// Key is the game type, "_collectable", the bonus index and the slot; e.g. i = 13 reads
		// "Easter_collectable31" for Easter.
		string pref_key = closestGameModelGameType+"_collectable"+(i/chest_size).ToString()+string.Empty+(i%chest_size).ToString();
		int level = sTools.Get_Pref(pref_key, 0);
		if(level > 6)
			level = 6; 
		current_num_prizes+= level;
	}
	total_num_prizes = chest_size * number_of_bonuses * bonus_game_size;
}
public virtual void  easter_buy_it_now (){
	// The purchase is only requested when billing is reported as supported; otherwise the press
	// does nothing.
	if (GameState.IAB_script.Is_Billing_Supported ()) 
	{
		IABAndroid.purchaseProduct (InAppBilling.IAB_Buy_Easter);
	}
}
public virtual void  valentines_buy_it_now (){
	if (GameState.IAB_script.Is_Billing_Supported ()) {
		IABAndroid.purchaseProduct (InAppBilling.IAB_Buy_Valentine);
	}
}
/// <summary>
/// Easter unlocks at Valentines level 50 or through a stored purchase flag. Unlocked, the lock
/// objects and buy button are destroyed; locked, the play button is destroyed instead. The result
/// is mirrored into GameState.
/// </summary>
public virtual void  lock_easter_machine (){
	int current_level = ConvertXpToLevel(sTools.Get_Pref("Valentines_current_xp", 1));
	int IAB_easter = sTools.Get_Pref("IAB_easter",0); 	// IAB = 1 means this machine was unlocked via IAB so it is unlocked for life
	if(current_level >= 50 || IAB_easter == 1)
	{
		//easter is not locked, destroy all locked objects
		foreach(GameObject go in easter_locked_objects)
			Destroy(go);
		GameState.is_easter_locked = false;
		is_easter_machine_locked = false;
		Destroy(buy_it_now_easter_button);
		
	}else{
		GameState.is_easter_locked = true;
		is_easter_machine_locked = true;
		Destroy(easter_button);
		//locked
	}
}
/// <summary>
/// Valentines unlocks at Christmas level 50, through the free-machine flag, or through a stored
/// purchase flag, with the same destroy-and-mirror handling as lock_easter_machine.
/// </summary>
public virtual void  lock_valentine_machine (){
	int free_valentines_machine = sTools.Get_Pref("free_valentines_machine",0);
	int current_level = ConvertXpToLevel(sTools.Get_Pref("Christmas_current_xp", 1));
	int IAB_valentine = sTools.Get_Pref("IAB_valentine",0); 	// IAB = 1 means this machine was unlocked via IAB so it is unlocked for life
	if(current_level >= 50 || free_valentines_machine == 1 || IAB_valentine == 1)
	{
		//valentine is not locked, destroy all locked objects
		foreach(GameObject go in valentine_locked_objects)
			Destroy(go);
		GameState.is_valentines_locked = false;
		is_valentines_machine_locked = false;
		Destroy(buy_it_now_valentines_button);
	}else{
		GameState.is_valentines_locked = true;
		is_valentines_machine_locked = true;
		Destroy(valentine_button);
		//locked
	}
}
//This function gives the player 100 coins once if they have already played a game before this check was first performed.
public virtual void  check_for_free_100_coins_xmas (){
	string last_game_played = sTools.Get_Pref("last_game_played","unknown");
	// Inside the branch below the key is absent, so this always reads the -1 default there.
	int free_100_sorry_coins = sTools.Get_Pref("free_100_sorry_coins",-1);	//This flag lets us know the user was given free coins due to an error.
	if(PlayerPrefs.HasKey("free_100_sorry_coins")==false){	//If we've never performed this check before...
		if(last_game_played != "unknown" && free_100_sorry_coins == -1){ //The user wasn't given free coins...
			sTools.Set_Pref("free_100_sorry_coins",1);
			//give them 100 free coins for their troubles.
			int new_total_coins = sTools.Get_Pref("Christmas_total_coins",40) + 100;
			sTools.Set_Pref("Christmas_total_coins",new_total_coins);
			Debug.Log ("Giving 100 sorry coins");
		}
		else
			sTools.Set_Pref("free_100_sorry_coins",0);
	}
}
//This function unlocks the valentines machine once if the user has already played a game before this check was first performed.
public virtual void  check_free_unlock_valentine (){
	string last_game_played = sTools.Get_Pref("last_game_played","unknown");			// The last game played will let us know whether the user has logged any game play yet or not.
	int free_valentines_machine = sTools.Get_Pref("free_valentines_machine",-1);	// free_valentines_machine is a flag we set to 1 once we unlock the valentines machine.
	if(PlayerPrefs.HasKey("free_valentines_machine")==false){	//If we've never performed this check before...
		// A "last_game_played" value other than "unknown" shows that a game was played before.
		if(last_game_played != "unknown" && free_valentines_machine == -1){ //If they played at least one game...
			//unlock free valentine's machine
			sTools.Set_Pref("free_valentines_machine",1);
		}
		else
			sTools.Set_Pref("free_valentines_machine",0);
	}
}
}
