// Replaces NGUI: UITexture, a widget showing a texture (a small working replacement, not the library).
using UnityEngine;

public class UITexture : UIWidget {

	public Texture mainTexture;
}
