using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Coin : MonoBehaviour
{
	public int m_coin_type;
	public int touched_down;		// does not immedidately hit the ground when spawning
	public ParticleEmitter EMITTER_FX;
	public Collider COLLIDER;

	public virtual void Set_Coin_Type (int type_number)
    {
		m_coin_type = type_number;
	}
	
	public virtual void Set_Coin_Dynamic_Friction (float dynamic_friction)
    {
        COLLIDER.material.dynamicFriction = dynamic_friction;
	}
	
	// Listen for coins hitting when they're first released
	public virtual void OnCollisionEnter (Collision collision)
    {
		// The landing sound plays only on the first contact with the floor or plow; later bounces
		// stay silent because touched_down is then 1.
		if (touched_down == 0) {
			if (((collision.gameObject).name == "MBP_Floor") || ((collision.gameObject).name == "Plow")) {	// or floor
				if (m_coin_type == 9) {
//					Boom! Way cooler!
					StartCoroutine(Giant_Coin_Landing());
				}	
				else {
					int sfx_num = UnityEngine.Random.Range(1, 4);	// 1 through 3
					if (sfx_num == 1) {
                        GameState.sound_script.play_collision_sfx("new_coin_landing_a");
					}
					else if (sfx_num == 2) {
                        GameState.sound_script.play_collision_sfx("new_coin_landing_b");
					}
					else {
                        GameState.sound_script.play_collision_sfx("new_coin_landing_c");
					}
				}

				touched_down = 1;
				
				// Just one touch during entire scene, or play 10 times on the same frame...
				
				// but careful about other collisions happening bad things
			}
		}
	}
	
	public virtual IEnumerator Arrive_From_Shower (bool bonus_coin)
    {
		
//		костылище, but I know this isn't gonna be called a whole lot
		Rigidbody my_rigid = rigidbody;
		// Drag rises for one second and the same amounts come off afterwards, so it returns to its
		// starting value; e.g. a bonus coin at 0.5 goes to 3.5 and back to 0.5.
		my_rigid.drag += 2;		// gotta be the space coins
		if (bonus_coin) {
			my_rigid.drag += 1;
		}
		
		EMITTER_FX.emit = true;		// starts emitting sparkles
		EMITTER_FX.useWorldSpace = true;		// worlds better
		int previous_minEmissions = (int) (EMITTER_FX.minEmission);		// cache to return later
		int previous_maxEmissions = (int) (EMITTER_FX.maxEmission);
		EMITTER_FX.minEmission = 30;		// emit a bunch of them
		EMITTER_FX.maxEmission = 30;
		
		yield return new WaitForSeconds(1);
		
		// Must mirror the additions above exactly, or each shower leaves the coin permanently
		// slower.
		EMITTER_FX.emit = false;
		my_rigid.drag -= 2;
		if (bonus_coin) {
			my_rigid.drag -= 1;
		}
		
		yield return new WaitForSeconds(0.4f);		// particle animation takes the remains of the 2 seconds
		
		EMITTER_FX.useWorldSpace = false;		// each coin in own local space, so it follows the rigidbody
		EMITTER_FX.minEmission = previous_minEmissions;
		EMITTER_FX.maxEmission = previous_maxEmissions;
	}
	
	public virtual IEnumerator Sparkle ()
    {
        EMITTER_FX.emit = true;		// starts emitting sparkles
        yield return new WaitForSeconds(2);
        EMITTER_FX.emit = false;
	}
	
	public virtual void Start ()
	{
		// disable this script until we actually play a bonus coin
		if (m_coin_type != 9) {
			enabled = false;
		}
        rigidbody.useConeFriction = false;
	}
	
	public virtual bool Is_Silver_Coin ()
    {
		// The silver index comes from GameState while red is fixed at 2.
		return (m_coin_type == GameState.Silver_Coin_Index);
	}
	
	public virtual bool Is_Red_Coin ()
    {
		return (m_coin_type == 2);
	}
	
	public virtual IEnumerator Giant_Coin_Landing ()
    {
		// Runs on the spawner, so the earthquake keeps going even if this coin is disabled or
		// destroyed.
		GameState.spawner_script.StartCoroutine(GameState.spawner_script.Earthquake());
        GameState.sound_script.play_collision_sfx("giant_coin_landing");
		touched_down = 1;
		// Half a second between the thud and the clanging.
		yield return new WaitForSeconds(0.5f);
        GameState.sound_script.play_collision_sfx("many_coins_clanging");
	}
}
