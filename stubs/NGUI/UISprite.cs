// Replaces NGUI: UISprite, an image widget named by sprite (a small working replacement, not the library).
public class UISprite : UIWidget {

	public string spriteName = "";
}
