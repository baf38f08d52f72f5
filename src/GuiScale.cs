/*
 * Rescales child GUITexture and GUIText layouts designed for 800×480 to the current screen once at
 * start, scaling x and width by the width ratio and y and height by the height ratio.
 */
using UnityEngine;

public class GuiScale : MonoBehaviour
{

	int idx=0;

	int fsize;


	// Use this for initialization
	void Start ()
	{



		float wscale = Screen.width / 800f;
		float hscale = Screen.height / 480f;
		
		GUITexture[] gts = gameObject.GetComponentsInChildren<GUITexture> ();
		
		foreach (GUITexture gt in gts) {
			float ox = gt.pixelInset.x * wscale;
			float oy = gt.pixelInset.y * hscale;
			float w = gt.pixelInset.width * wscale;
			float h = gt.pixelInset.height * hscale;
			
			gt.pixelInset = new Rect (ox, oy, w, h);
		}
		
		
		
		GUIText[] gts2 = gameObject.GetComponentsInChildren<GUIText> ();
		
		foreach (GUIText gte in gts2) {
			float ox = gte.pixelOffset.x * wscale;
			float oy = gte.pixelOffset.y * hscale;
			gte.pixelOffset = new Vector2 (ox, oy);
			
			// Font size follows the width ratio and rounds down; a size 20 font on a 1600-wide
			// screen becomes 40.
			fsize = Mathf.FloorToInt (gte.fontSize * wscale);
			gte.fontSize = fsize;
		}
		
	}
}
