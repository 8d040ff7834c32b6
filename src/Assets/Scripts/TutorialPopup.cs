/*
 * Shows one-time tutorial prompts during play and freezes the game until the player taps.
 * Check_Tutorial counts gameplay events by collider and state number and starts a display
 * coroutine when a threshold is met. Each coroutine shows its prompt, marks the tip as seen in
 * memory and in PlayerPrefs, and sets timeScale to zero after a short wait. Update resumes play on
 * a touch end once the freeze is at least numSecondsDelay old. The seen flags start at 1, so every
 * tip is suppressed until Start_Tutorial_Script loads the saved values.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialPopup : MonoBehaviour
{
    public TutorialPopup() {
        numSecondsDelay = 0.25f;
        m_got_single_drop_tip_once = 1;
        m_got_triple_coin_once = 1;
        m_got_coin_attack_once = 1;
    }
    public ArrowPrompt S_PROMPT_TRY_TAPPING;

    public ArrowPrompt S_PROMPT_DOUBLE_TRIPLE;

    public ArrowPrompt S_PROMPT_COIN_ATTACK;

    private float numSecondsDelay;

    private int numSingleDrops;

    private int numTripleCoins;

    /// <summary>
    /// This is static, so all instances share the time of the last prompt. It gates both showing a
    /// new prompt and dismissing the current one.
    /// </summary>
    private static float pauseStart;

    private int m_got_single_drop_tip_once;

    private int m_got_triple_coin_once;

    private int m_got_coin_attack_once;

    public virtual void Awake()
    {
        GameState.tutorial_popup_script = this;
    }

    public virtual void Start_Tutorial_Script()
    {
        // A stored 1 marks a tip as seen. The fallback passed for a missing key is 0.
        m_got_single_drop_tip_once = sTools.Get_Pref(GameState.game_type + "_got_single-drop_tip_once", 0);
        m_got_triple_coin_once = sTools.Get_Pref(GameState.game_type + "_got_triple-coin_once", 0);
        m_got_coin_attack_once = sTools.Get_Pref(GameState.game_type + "_got_coin-attack_once", 0);
    }

    public virtual void Check_Tutorial(int collider_num, int state_num)
    {
        // Collider -1 drives the single-drop tip. State 4 adds a drop, state 3 takes one back, and
        // state 1 marks the tip as seen without showing it.
        if (collider_num == -1)
        {
            if (m_got_single_drop_tip_once == 0)
            {
                if (state_num == 4)
                {
                    numSingleDrops++;
                }
                else if (state_num == 3)
                {
                    numSingleDrops--;
                }
                else if (state_num == 1)
                {
                    m_got_single_drop_tip_once = 1;
                    PlayerPrefs.SetInt(GameState.game_type + "_got_single-drop_tip_once", 1);
                }
                // After five net drops, each further call starts the display again until a
                // coroutine sets the flag.
                if (numSingleDrops >= 5)
                {
                    StartCoroutine_Auto(Display_SingleDrop_Tip());
                }
            }
        }
        else if (collider_num == 3)
        {
            if (m_got_triple_coin_once == 0)
            {
                numTripleCoins++;
                // The third counted triple coin, and each one after it, tries to show the tip.
                if (numTripleCoins >= 3)
                {
                    StartCoroutine_Auto(Display_TripleCoin_Tip());
                }
            }
        }
        else if (collider_num == 4)
        {
            if (m_got_coin_attack_once == 0)
            {
                // Collider 4 shows its tutorial on its first occurrence, with no counter.
                StartCoroutine_Auto(Display_CoinAttack_Tutorial());
            }
        }
    }

    public virtual IEnumerator Display_SingleDrop_Tip()
    {
        // The prompt is skipped if the last one was under numSecondsDelay (0.25 s) ago. Real time
        // is used because game time stops while paused.
        if (!(Time.realtimeSinceStartup - pauseStart > numSecondsDelay))
        {
            yield break;
        }
        S_PROMPT_TRY_TAPPING.Display(true);
        pauseStart = Time.realtimeSinceStartup;
        m_got_single_drop_tip_once = 1;
        PlayerPrefs.SetInt(GameState.game_type + "_got_single-drop_tip_once", 1);
        // The freeze comes 0.1 s of game time after the prompt appears, and the seen flag is
        // already saved by then.
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 0f;
    }

    public virtual IEnumerator Display_TripleCoin_Tip()
    {
        if (!(Time.realtimeSinceStartup - pauseStart > numSecondsDelay))
        {
            yield break;
        }
        S_PROMPT_DOUBLE_TRIPLE.Display(true);
        pauseStart = Time.realtimeSinceStartup;
        m_got_triple_coin_once = 1;
        PlayerPrefs.SetInt(GameState.game_type + "_got_triple-coin_once", 1);
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 0f;
    }

    public virtual IEnumerator Display_CoinAttack_Tutorial()
    {
        if (!(Time.realtimeSinceStartup - pauseStart > numSecondsDelay))
        {
            yield break;
        }
        S_PROMPT_COIN_ATTACK.Display(true);
        pauseStart = Time.realtimeSinceStartup;
        m_got_coin_attack_once = 1;
        PlayerPrefs.SetInt(GameState.game_type + "_got_coin-attack_once", 1);
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 0f;
    }

    public virtual void Update()
    {
        if (InputTools.Get_Touch_Count() == 1)
        {
            var touch = new Touch();
            // In editor testing, Input.GetTouch is not called, and a default Touch is passed on
            // instead.
            if (!GameState.testing_in_editor)
            {
                touch = Input.GetTouch(0);
            }
            // A tap dismisses only while frozen, and only after numSecondsDelay real seconds since
            // the last prompt.
            if (InputTools.Phase_is_Ended(touch) && (Time.timeScale == 0) && !(Time.realtimeSinceStartup - pauseStart < numSecondsDelay))
            {
                // Resumes at GameState's normal speed rather than 1. All three prompts are hidden,
                // whichever one was showing.
                Time.timeScale = GameState.unpaused_game_speed;
                S_PROMPT_TRY_TAPPING.gameObject.SetActiveRecursively(false);
                S_PROMPT_DOUBLE_TRIPLE.gameObject.SetActiveRecursively(false);
                S_PROMPT_COIN_ATTACK.gameObject.SetActiveRecursively(false);
                GameState.paused = false;
            }
        }
    }

    public virtual void Main()
    {
    }
}
