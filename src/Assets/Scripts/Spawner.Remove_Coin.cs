using UnityEngine;

public partial class Spawner
{
    // Takes the coin out of whichever list holds it, then destroys it.
    public virtual void Remove_Coin(GameObject coin)
    {
        this.m_gold_coins_in_game.Remove(coin);
        this.m_gold_coins_using_box_in_game.Remove(coin);
        this.m_special_coins_in_game.Remove(coin);
        Object.Destroy(coin);
    }
}
