// Replaces NGUI: UISprite, an image widget named by sprite (a small working replacement, not the library).
using UnityEngine;

public class UISprite : UIWidget {

	public string spriteName = "";
	// Filled part, 0..1 (countdown sprites).
	public float fillAmount = 1f;
}
