/*
 * Rescales every child GUITexture and GUIText once at Start, from an 800x480 reference layout to
 * the current screen size.
 */
using UnityEngine;

public class GuiScale : MonoBehaviour
{
	int idx,fsize;
	
	void Start()
	{
		float scaleX = (float)Screen.width / 800.0f;
		float scaleY = (float)Screen.height / 480.0f;
		
		var textures = gameObject.GetComponentsInChildren<GUITexture>();
		
		foreach (var tex in textures) {
			float px = tex.pixelInset.x * scaleX;
			float py = tex.pixelInset.y * scaleY;
			float sx = tex.pixelInset.width * scaleX;
			float sy = tex.pixelInset.height * scaleY;
			tex.pixelInset = new Rect(px,py,sx,sy);
		}
		
		var texts = gameObject.GetComponentsInChildren<GUIText>();
		
		foreach (var text in texts) {
			float px = text.pixelOffset.x * scaleX;
			float py = text.pixelOffset.y * scaleY;
			text.pixelOffset = new Vector2(px,py);
			
			// Font size uses the horizontal factor only and is floored. For example, at 1600
			// pixels wide a size of 15 becomes 30, and at 1000 wide it becomes floor(18.75), which
			// is 18.
			fsize = Mathf.FloorToInt((float)text.fontSize * scaleX);
			text.fontSize = fsize;
		}
	}
}
