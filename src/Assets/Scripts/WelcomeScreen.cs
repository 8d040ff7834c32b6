/*
 * Runs the welcome screen shown on return from offline play. It credits the coins earned while
 * away, shows the earn rates and the coin limit, and handles taps on its Continue and Why buttons.
 * Start_Welcome_Screen does the first setup and awards coins. Show_Welcome_Screen redisplays the
 * screen later with a given coin count and moves the camera to it. Update turns touches into
 * press, release and cancel calls, and remembers the pressed object, so a release fires a button
 * only if it lands on the same object the touch began on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WelcomeScreen : MonoBehaviour
{
    public WelcomeScreen() {
        // White is the tint used on a pressed button's label.
        DOWN_COLOR = Color.white;
    }
    public Renderer RENDERER_T_CONTINUE;

    public GameObject OBJ_B_CONTINUE;

    public TextMesh TEXT_COINS_GAINED;

    public TextMesh TEXT_OFFLINE_RATE;

    public TextMesh TEXT_ONLINE_RATE;

    public TextMesh TEXT_COIN_INCOME_RULES_2;

    public GameObject OBJ_B_WHY;

    public Renderer RENDERER_T_WHY;

    public ArrowPrompt S_PROMPT_WHY;

    /// <summary>
    /// Button_Cancel sets this flag and Button_Down clears it.
    /// </summary>
    private bool m_original_button_cancelled;

    /// <summary>
    /// This is the object hit when the current touch began. Later phases compare against it.
    /// </summary>
    private GameObject m_down_button;

    /// <summary>
    /// Holds the Continue label's colour from before it was tinted, so a cancel can restore it.
    /// </summary>
    private Color m_original_button_color;

    private Color DOWN_COLOR;

    /// <summary>
    /// Keeps Why_Not_Prompt from running a second copy while one is already up.
    /// </summary>
    private bool m_why_prompt_is_up;

    public virtual void Awake()
    {
        GameState.welcome_screen_script = this;
    }

    public virtual void Start_Welcome_Screen()
    {
        Set_Rendering();
        // Coins are worked out and credited before offline regeneration starts and before the
        // rates are written.
        Calculate_Coins_Gained();
        GameState.ingameui_script.StartCoroutine_Auto(GameState.ingameui_script.Offline_Multasking_Coin_Regeneration());
        Income_Rules_Message();
        // Enabling the component turns on Update, which handles the button touches.
        enabled = true;
    }

    public virtual void Show_Welcome_Screen(int coins_gained)
    {
        enabled = true;
        Income_Rules_Message();
        Display_Coins_Gained_Message(coins_gained);
        // After the menu reset, only x is moved to -7. The camera's height and depth stay as they
        // were.
        GameState.ingameui_script.Reset_Camera_To_Menu();
        GameState.ingameui_script.TRANS_CAMERA.position = new Vector3(x: -7, 
        y: GameState.ingameui_script.TRANS_CAMERA.position.y, 
        z: GameState.ingameui_script.TRANS_CAMERA.position.z);
    }

    public virtual IEnumerator Why_Not_Prompt()
    {
        if (m_why_prompt_is_up)
        {
            yield break;
        }
        m_why_prompt_is_up = true;
        // The prompt stays up for 4 seconds of game time, then hides. Taps during that time do not
        // start another copy.
        S_PROMPT_WHY.Display(false);
        yield return new WaitForSeconds(4);
        m_why_prompt_is_up = false;
        S_PROMPT_WHY.gameObject.SetActiveRecursively(false);
    }

    public virtual void Display_Coins_Gained_Message(int coins_gained)
    {
        // At or above the limit, a notice replaces the count, even when coins_gained is above
        // zero.
        if (GameState.player_coins >= GameState.Get_Coin_Regen_Limit())
        {
            TEXT_COINS_GAINED.text = "You already have\nmore coins than the Coin\nRegeneration Limit.";
        }
        else
        {
            TEXT_COINS_GAINED.text = "While you were offline\nyou gained " + coins_gained + " Coins.";
        }
    }

    public virtual void Set_Rendering()
    {
        // Only alpha changes, to 0.8. The other colour channels are copied back unchanged.
        renderer.material.color = new Color(a: 0.8f, 
        g: renderer.material.color.g, 
        r: renderer.material.color.r, 
        b: renderer.material.color.b);
        RENDERER_T_CONTINUE.material.color = Color.black;
        RENDERER_T_CONTINUE.material.renderQueue = 10000;
        RENDERER_T_WHY.material.color = Color.black;
        RENDERER_T_WHY.material.renderQueue = 10000;
    }

    public virtual void Calculate_Coins_Gained()
    {
        int coins_gained = GameState.CalculateCoinsGainedFromRegenRate();
        // Runs on the player script's coroutine runner, so the coins are added there.
        GameState.pan_player_script.StartCoroutine_Auto(GameState.pan_player_script.Add_Coin_To_Player(coins_gained, true));
        Display_Coins_Gained_Message(coins_gained);
        // The new logoff time is saved only after this visit's coins have been worked out and
        // credited.
        GameState.time_script.Set_Logoff_Date_And_Time();
    }

    public virtual void Income_Rules_Message()
    {
        // Both rates are read from arrays at the current bonus index, so that index must be in
        // range for both arrays.
        TEXT_OFFLINE_RATE.text = "" + GameState.bonus_offline_minutes_per_coin[GameState.coin_regen_bonus_index] + " Minutes";
        TEXT_ONLINE_RATE.text = "" + GameState.bonus_online_seconds_per_coin[GameState.coin_regen_bonus_index] + " Seconds";
        TEXT_COIN_INCOME_RULES_2.text = "" + GameState.Get_Coin_Regen_Limit() + " Coins";
    }

    public virtual void Set_Colors_And_RenderQueue()
    {
        // Repeats the same colour and render-queue steps as Set_Rendering.
        renderer.material.color = new Color(a: 0.8f, 
        g: renderer.material.color.g, 
        r: renderer.material.color.r, 
        b: renderer.material.color.b);
        RENDERER_T_CONTINUE.material.color = Color.black;
        RENDERER_T_CONTINUE.material.renderQueue = 10000;
        RENDERER_T_WHY.material.color = Color.black;
        RENDERER_T_WHY.material.renderQueue = 10000;
    }

    public virtual void Update()
    {
        if (InputTools.Get_Touch_Count() > 0)
        {
            var touch = new Touch();
            if (!GameState.testing_in_editor)
            {
                touch = Input.GetTouch(0);
            }
            // When a touch begins on an object, that object is remembered and tinted.
            if (InputTools.Phase_is_Began(touch))
            {
                if (InputTools.Raycast_Hit_Something(touch))
                {
                    m_down_button = InputTools.hit_object;
                    Button_Down(InputTools.hit_object);
                }
            }
            else if (InputTools.Phase_is_Ended(touch))
            {
                // A release on the object where the touch began fires that object. A release
                // anywhere else restores both the new object and the originally pressed one. A
                // release over nothing does nothing.
                if (InputTools.Raycast_Hit_Something(touch))
                {
                    Button_Down(InputTools.hit_object);
                    if (InputTools.hit_object == m_down_button)
                    {
                        Button_Up(InputTools.hit_object);
                    }
                    else
                    {
                        Button_Cancel(m_down_button);
                        Button_Cancel(InputTools.hit_object);
                    }
                }
            }
            else if (InputTools.Raycast_Hit_Something(touch))
            {
                // In any other phase, the object under the finger is tinted. If it is not the
                // originally pressed object, the original is cancelled.
                Button_Down(InputTools.hit_object);
                if (InputTools.hit_object != m_down_button)
                {
                    if (!m_original_button_cancelled)
                    {
                        Button_Cancel(m_down_button);
                    }
                }
                else if (m_original_button_cancelled)
                {
                    Button_Down(InputTools.hit_object);
                }
            }
        }
    }

    public virtual void Button_Down(GameObject touched_object)
    {
        m_original_button_cancelled = false;
        if (touched_object == OBJ_B_CONTINUE)
        {
            // The colour is saved only when the label is not already tinted. Otherwise repeated
            // presses during one touch would overwrite the original with white.
            if (RENDERER_T_CONTINUE.material.color != DOWN_COLOR)
            {
                m_original_button_color = RENDERER_T_CONTINUE.material.color;
            }
            RENDERER_T_CONTINUE.material.color = DOWN_COLOR;
        }

        if (touched_object == OBJ_B_WHY)
        {
            // The Why label is tinted without saving its colour, because a cancel always resets it
            // to black.
            RENDERER_T_WHY.material.color = DOWN_COLOR;
        }
    }

    public virtual void Button_Up(GameObject touched_object)
    {
        // The colour is restored before the button's action runs.
        Button_Cancel(touched_object);
        if (touched_object == OBJ_B_CONTINUE)
        {
            // Continue takes the camera back to the machine view.
            GameState.ingameui_script.Reset_Camera_To_Machine();
        }
        else if (touched_object == OBJ_B_WHY)
        {
            // Why shows the timed prompt explaining the income rules.
            StartCoroutine_Auto(Why_Not_Prompt());
        }
    }

    public virtual void Button_Cancel(GameObject touched_object)
    {
        m_original_button_cancelled = true;
        if (touched_object == OBJ_B_CONTINUE)
        {
            // The Continue label gets back the colour saved at its first press.
            RENDERER_T_CONTINUE.material.color = m_original_button_color;
        }

        if (touched_object == OBJ_B_WHY)
        {
            RENDERER_T_WHY.material.color = Color.black;
        }
    }

    public virtual void Main()
    {
    }
}
