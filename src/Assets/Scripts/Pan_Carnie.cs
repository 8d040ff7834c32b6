using UnityEngine;

[System.Serializable]
public class Pan_Carnie : MonoBehaviour {
	private int m_gutter_count;
	private float m_gutter_message_duration; // Should be at least 2 seconds for animation.
	
	public Pan_Carnie()
	{
		this.m_gutter_message_duration = 3.0f;
	}
	public void OnTriggerEnter(Collider other_collider)
	{
		GameObject other_game_object = other_collider.gameObject;
		Coin other_coin = ((Coin)other_game_object.GetComponent(typeof(Coin)));
		if (other_coin)
		{
			// Return the coin to the spawn position when the coin is a non-bronze coin and a previous gutter save bonus 
			//     has been acquired.
			if (other_coin.m_coin_type != 0 && GameState.save_from_sides_bonus_index > 1)
			{
				float diceroll = UnityEngine.Random.Range(0.0f,1.0f);
				
				if (!(diceroll > GameState.bonus_save_coins_from_side_chance[GameState.save_from_sides_bonus_index]))
				{
					GameState.pan_player_script.OnTriggerEnter(other_collider);
					return;
				}
			}
			
			// Destroy the coin.
			GameState.spawner_script.Remove_Coin(other_game_object);
			GameState.sound_script.play_collision_sfx("coin_side_drop");
				
		}
		else if (other_game_object.tag == "Trinket")
		{
			// If the player has earned a save, hand the trinket to the player's pan; otherwise it drops into the gutter.
			if (GameState.save_from_sides_bonus_index > 0)
			{
				GameState.pan_player_script.OnTriggerEnter(other_collider);
			}
			else
			{
				GameState.sound_script.play_character_sfx("gutter_prize");
				GameState.collections_manager_script.Remove_Trinket_From_Play(other_game_object);
			}
		}
	}
}
