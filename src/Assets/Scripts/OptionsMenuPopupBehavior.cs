/*
 * Runs an options popup that checks each frame for a touch beginning on one of its buttons and
 * runs that button's action on the same frame. One button writes "GameSelection" into the
 * persistent selection object and loads the "Loading" scene. The other flips the static sound
 * flag, saves it to PlayerPrefs and swaps which on or off visuals are shown.
 */
using UnityEngine;

[System.Serializable]
public class OptionsMenuPopupBehavior : MonoBehaviour
{
    public GameObject buttonChangeGame;
    public GameObject buttonSoundOnOff;
    /// <summary>
    /// Set to 1 only on the frame a touch begins over a hit object, and reset to 0 on every check
    /// with a touch, so holding a finger down does not repeat the action.
    /// </summary>
    int button_state;
	GameObject last_button_touched;
	PersistentGameSelected persistentGameSelected;
	
    //prevent setting/unsetting sound too often
	float timeSinceLastActivateClick;
	readonly float DEBOUNCE_BUTTON_PRESS_DELTA = 0.25f;
	
	public GameObject BUTTON_ON, BUTTON_ON_TEXT, BUTTON_OFF, BUTTON_OFF_TEXT;

	public virtual void Start ()
	{
		// Located by its instantiated name at start; if it is not found, only a log message is
		// written.
		GameObject persistent = GameObject.Find("PersistentGameSelected(Clone)");
		if (persistent) {
			persistentGameSelected = (PersistentGameSelected) persistent.GetComponent("PersistentGameSelected");
		} else {
			Debug.Log("Couldn't locate PersistentGameSelected");
		}
        SetButtonImage();
	}
	
	public virtual void ActivatePopup(bool fFlag)
	{
        // Example: a call at time 10.0 and another at 10.1 give a delta of 0.1, below 0.25, so the
        // second call is ignored and the timestamp stays at 10.0.
        float delta = Mathf.Abs (timeSinceLastActivateClick - Time.time);
		if(delta>= DEBOUNCE_BUTTON_PRESS_DELTA){
			timeSinceLastActivateClick = Time.time;
			gameObject.SetActiveRecursively( fFlag);
		}
	}

	public virtual void Update()
	{
		CheckForButtonPresses();
	}

    void DoButtonAction()
    {
        if (button_state == 0) {
            return;
        }
        if (last_button_touched == buttonChangeGame) {
            DoChangeGameButtonAction();
        }
        else if (last_button_touched == buttonSoundOnOff) {
            ToggleSoundOnOff();
        }
    }

    // have to restart the entire game, change some state variables, etc.
    void DoChangeGameButtonAction()
    {
        persistentGameSelected.game_selected = "GameSelection";

        Application.LoadLevel("Loading");
    }

    // keeps static state about whether sound is on and off, and persists it in storage
    void ToggleSoundOnOff()
    {
        // Any value other than 1 is treated as off, so the toggle sets it to 1.
        if (GameState.sound_is_on == 1) {
            GameState.sound_is_on = 0;
            PlayerPrefs.SetInt ("sound_onoff", 0);
            SetButtonImage();
        }
        else  {
            GameState.sound_is_on = 1;
            PlayerPrefs.SetInt("sound_onoff", 1);
            SetButtonImage();
        }
    }

    void SetButtonImage()
    {
        // Exactly one pair, the on objects or the off objects, is left active.
        if (GameState.sound_is_on != 0) {
			BUTTON_ON.active = true;
			BUTTON_ON_TEXT.active = true;
			BUTTON_OFF.active = false;
			BUTTON_OFF_TEXT.active = false;
        }
		else {
            BUTTON_OFF.active = true;
			BUTTON_OFF_TEXT.active = true;
			BUTTON_ON.active = false;
			BUTTON_ON_TEXT.active = false;
        }
    }

    void CheckForButtonPresses()
    {
        //Check if there is something to touch, without that Input.GetTouch(0) will fail
        if (InputTools.Get_Touch_Count() > 0) {
            Touch touch = new Touch();
            // In the editor the default Touch is passed on instead of reading a device touch.
            if (!GameState.testing_in_editor) {
                touch = Input.GetTouch(0);
            }
            button_state = 0;
            if (InputTools.Raycast_Hit_Something(touch)) {
                if (InputTools.Phase_is_Began(touch)) {
                    last_button_touched = InputTools.hit_object;
                    button_state = 1;
                }
                else {
                    button_state = 0;
                }
            }
            // Called on every check with a touch; it returns early unless this frame set
            // button_state to 1.
            DoButtonAction();
        }
    }
}
