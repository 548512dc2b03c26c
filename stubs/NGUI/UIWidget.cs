// Replaces NGUI: UIWidget, the base of labels, sprites and textures (a small working replacement, not the library).
using UnityEngine;

public class UIWidget : MonoBehaviour {

	public Color color = Color.white;
	protected int mWidth = 100;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	public virtual int width {
		get { return mWidth; }
		set { mWidth = value; }
	}
}
