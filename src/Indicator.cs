/*
 * Draws a crosshair texture near the screen centre each GUI pass while the game isn't paused and
 * the helicopter's health is nonzero, and records a screen point in focus.
 */
using UnityEngine;

public class Indicator : MonoBehaviour
{
	public Texture Crosshair;
	private int cxx;
	private int cyy;
	
	[HideInInspector]
	public Vector2 focus;

	
	void Start ()
	{
	    
	}

	void Update()
	{
	    
	}

	void OnGUI()
	{	
	    if (GlobalScripts.GlobalInfo.isPause)
	    {
            return;
	    }

		if(transform.gameObject.GetComponent<PlayerControl>().myHeliHealth != 0)
		{
			// With a 1920x1080 screen and a 64x64 texture, the rect is (928, 476) with 72x72 size,
			// and focus becomes (964, 568).
			GUI.DrawTexture(new Rect(Screen.width / 2 - Crosshair.width / 2,
			    Screen.height / 2 - Crosshair.height,  Screen.height / 15f, Screen.height / 15f), Crosshair);
			focus = new Vector2(Screen.width / 2 - Crosshair.width / 2 + Screen.height / 30f,
			    Screen.height / 2 + Crosshair.height - Screen.height / 30f);
		}
	}
}
