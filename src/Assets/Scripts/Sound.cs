/*
 * Plays the game's sound effects through a single AudioSource by mapping short string keys to
 * AudioClips set in the Inspector. On Awake the instance stores itself in GameState.sound_script
 * so other code can reach it. Each play method first checks GameState.sound_is_on and does nothing
 * when it is 0. It then compares the key against its own fixed list and calls PlayOneShot for the
 * first match. A key listed under one method plays nothing when passed to another, and keys
 * matching no branch are silently ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class Sound : MonoBehaviour
{
    public Sound()
    {
    }

    /// <summary>
    /// Awake runs before Start, so the static reference is set before other scripts' Start methods
    /// in the same scene call into it; if several Sound components exist, the last one to wake
    /// replaces the earlier ones.
    /// </summary>
    public virtual void Awake()
    {
        GameState.sound_script = this;
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// Accepts sell, max_coins_placed, cant_sell, collection_relocked and collection_unlocked;
    /// string equality is exact and case-sensitive, and a null key matches no branch.
    /// </summary>
    public virtual void play_menu_sfx(string name_string)
    {
        // Only 0 means muted: any other value, such as 1 or -1, lets the sound play.
        if (!(GameState.sound_is_on == 0))
        {
            if (name_string == "sell")
            {
                // PlayOneShot layers clips on the same source without stopping one already
                // playing, so rapid menu actions can overlap.
                AUDIO_SOURCE.PlayOneShot(SFX_SELL);
            }
            else
            {
                if (name_string == "max_coins_placed")
                {
                    AUDIO_SOURCE.PlayOneShot(SFX_MAX_COINS_PLACED);
                }
                else
                {
                    if (name_string == "cant_sell")
                    {
                        AUDIO_SOURCE.PlayOneShot(SFX_CANT_SELL);
                    }
                    else
                    {
                        if (name_string == "collection_relocked")
                        {
                            AUDIO_SOURCE.PlayOneShot(SFX_COLLECTION_RELOCKED);
                        }
                        else
                        {
                            if (name_string == "collection_unlocked")
                            {
                                AUDIO_SOURCE.PlayOneShot(SFX_COLLECTION_UNLOCKED);
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual void play_collision_sfx(string name_string)
    {
        if (!(GameState.sound_is_on == 0))
        {
            if (name_string == "new_coin")
            {
                // The integer overload of Random.Range excludes its upper bound, so r is 1, 2 or 3
                // and each drop clip has roughly a one-in-three chance.
                int r = UnityEngine.Random.Range(1, 4);
                if (r == 1)
                {
                    AUDIO_SOURCE.PlayOneShot(SFX_COIN_DROP_1);
                }
                else
                {
                    if (r == 2)
                    {
                        AUDIO_SOURCE.PlayOneShot(SFX_COIN_DROP_2);
                    }
                    else
                    {
                        // Given that range, r is always 3 by this point, so every new_coin call
                        // plays exactly one of the three drop clips.
                        if (r == 3)
                        {
                            AUDIO_SOURCE.PlayOneShot(SFX_COIN_DROP_3);
                        }
                    }
                }
            }
            else
            {
                if (name_string == "coin_side_drop")
                {
                    AUDIO_SOURCE.PlayOneShot(SFX_COIN_SIDE_DROP);
                }
                else
                {
                    if (name_string == "giant_coin_landing")
                    {
                        AUDIO_SOURCE.PlayOneShot(SFX_GIANT_COIN_LANDING);
                    }
                    else
                    {
                        if (name_string == "many_coins_clanging")
                        {
                            AUDIO_SOURCE.PlayOneShot(SFX_MANY_COINS_CLANGING);
                        }
                        else
                        {
                            // Unlike new_coin, which is randomised here, the caller picks which of
                            // the a, b or c landing variants to play.
                            if (name_string == "new_coin_landing_a")
                            {
                                AUDIO_SOURCE.PlayOneShot(SFX_NEW_COIN_LANDING_A);
                            }
                            else
                            {
                                if (name_string == "new_coin_landing_b")
                                {
                                    AUDIO_SOURCE.PlayOneShot(SFX_NEW_COIN_LANDING_B);
                                }
                                else
                                {
                                    if (name_string == "new_coin_landing_c")
                                    {
                                        AUDIO_SOURCE.PlayOneShot(SFX_NEW_COIN_LANDING_C);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Accepts barriers, create_special_coin, giant_coin_falling, new_prize_appears,
    /// coin_regenerating, prize_recieved and gutter_prize.
    /// </summary>
    public virtual void play_character_sfx(string name_string)
    {
        if (!(GameState.sound_is_on == 0))
        {
            if (name_string == "barriers")
            {
                AUDIO_SOURCE.PlayOneShot(SFX_BARRIERS);
            }
            else
            {
                if (name_string == "create_special_coin")
                {
                    AUDIO_SOURCE.PlayOneShot(SFX_CREATE_SPECIAL_COIN);
                }
                else
                {
                    if (name_string == "giant_coin_falling")
                    {
                        AUDIO_SOURCE.PlayOneShot(SFX_GIANT_COIN_FALLING);
                    }
                    else
                    {
                        if (name_string == "new_prize_appears")
                        {
                            AUDIO_SOURCE.PlayOneShot(SFX_NEW_PRIZE_APPEARS);
                        }
                        else
                        {
                            if (name_string == "coin_regenerating")
                            {
                                AUDIO_SOURCE.PlayOneShot(SFX_COIN_REGENERATING);
                            }
                            else
                            {
                                // Callers must pass this key spelled exactly as written here for
                                // the clip to play.
                                if (name_string == "prize_recieved")
                                {
                                    AUDIO_SOURCE.PlayOneShot(SFX_PRIZE_RECIEVED);
                                }
                                else
                                {
                                    if (name_string == "gutter_prize")
                                    {
                                        AUDIO_SOURCE.PlayOneShot(SFX_GUTTER_PRIZE);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The body is empty, so calls play nothing whatever the key or the state of sound_is_on.
    /// </summary>
    public virtual void play_death_sfx(string name_string)
    {
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// Every clip plays through this one source, so its volume and output settings apply to all
    /// effects. If it is left unassigned, any matched key throws a NullReferenceException while
    /// sound is on.
    /// </summary>
    public AudioSource AUDIO_SOURCE;
    /// <summary>
    /// The three coin drop clips form the random pool for the new_coin key in play_collision_sfx.
    /// </summary>
    public AudioClip SFX_COIN_DROP_1;
    public AudioClip SFX_COIN_DROP_2;
    public AudioClip SFX_COIN_DROP_3;
    public AudioClip SFX_SELL;
    public AudioClip SFX_BARRIERS;
    public AudioClip SFX_CREATE_SPECIAL_COIN;
    public AudioClip SFX_COIN_SIDE_DROP;
    public AudioClip SFX_GIANT_COIN_FALLING;
    public AudioClip SFX_GIANT_COIN_LANDING;
    public AudioClip SFX_NEW_COIN_LANDING_A;
    public AudioClip SFX_NEW_COIN_LANDING_B;
    public AudioClip SFX_NEW_COIN_LANDING_C;
    public AudioClip SFX_MANY_COINS_CLANGING;
    public AudioClip SFX_MAX_COINS_PLACED;
    public AudioClip SFX_NEW_PRIZE_APPEARS;
    public AudioClip SFX_CANT_SELL;
    public AudioClip SFX_COIN_REGENERATING;
    public AudioClip SFX_PRIZE_RECIEVED;
    public AudioClip SFX_COLLECTION_RELOCKED;
    public AudioClip SFX_GUTTER_PRIZE;
    public AudioClip SFX_COLLECTION_UNLOCKED;
}
