/*
 * Stores the selected game name, initially "None", across Unity scene loads.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PersistentGameSelected : MonoBehaviour
{
    public string game_selected;

    public PersistentGameSelected() {
        game_selected = "None";
    }

	public virtual void Start ()
	{
        // Unity then keeps this component's GameObject when another scene loads.
        DontDestroyOnLoad(this);
	}
}
