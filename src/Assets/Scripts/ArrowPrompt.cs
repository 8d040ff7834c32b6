using System;
using UnityEngine;

[System.Serializable]
public class ArrowPrompt : MonoBehaviour
{
    public string message_type;		// play, swipe, retry
    public GameObject OBJ_CIRCLE, OBJ_ARROW;
    public TextMesh TEXT_MESSAGE;
	
	public virtual void Awake ()
	{
        TEXT_MESSAGE.gameObject.renderer.material.color = Color.black;		// Make the text black, to show up in each scene
	}

    public virtual void Display (bool use_arrow)
    {
		// turn the main object on
		gameObject.active = true;
		
		// turn the circle on, and use the high render queue to show it off
        OBJ_CIRCLE.active = true;
        // A higher render queue draws later, so 13000 puts the circle and arrow over ordinary
        // scene geometry, and the text at 13100 draws over both.
        OBJ_CIRCLE.renderer.material.renderQueue = 13000;

		// turn the arrow on, if necessary
        if (use_arrow) {
            OBJ_ARROW.renderer.material.renderQueue = 13000;
            OBJ_ARROW.active = true;
		}

		// turn the message on, showing the text on top of it all
		TEXT_MESSAGE.gameObject.active = true;
        TEXT_MESSAGE.renderer.material.renderQueue = 13100;
    }
	
	// the other version of display, which takes more parameters to modify them on the fly
	public virtual void Display_Custom (bool use_arrow, int arrow_angle, float text_size, string message)
    {
		Display(use_arrow);
		
		//Arrow angle is given in degrees
		if (use_arrow) {
			// The angle replaces only the z rotation of the arrow's parent. The arrow object keeps
			// its own transform.
			Vector3 angles = OBJ_ARROW.transform.parent.localEulerAngles;
			angles.z = arrow_angle;
			OBJ_ARROW.transform.parent.localEulerAngles = angles;
		}
		
		TEXT_MESSAGE.text = message;
		TEXT_MESSAGE.transform.localScale = new Vector3(text_size, text_size, text_size);
	}
	
	/// <summary>
	/// Hiding without destroying turns off the prompt and every child, so a later Display(false)
	/// leaves the arrow off.
	/// </summary>
	public virtual void Hide (bool destroy)
    {
		if (destroy) {
            Destroy(gameObject);
		}
		else {
		   gameObject.SetActiveRecursively(false);
		}
    }
}
