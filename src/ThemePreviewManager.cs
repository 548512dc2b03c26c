/*
 * Holds one shared instance that swaps the texture shown in the menu preview, and unloads whatever
 * texture is still shown when it is destroyed. changeTexture stops running coroutines first, so a
 * pending swap cannot later apply an older texture over the new one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Script that changes background preview and preview shape
/// </summary>
[AddComponentMenu("Avoid/Menu/Theme Preview Manager")]
public class ThemePreviewManager : MonoBehaviour {
  
  public static ThemePreviewManager instance;
  public UITexture previewTexture;
  public UISprite arrow;
  public UISprite blackBar;

  TweenPosition myTP;
	
	void Awake () {
    instance = this;
	}
	
	void Start () {
    myTP = GetComponent<TweenPosition>();
	}
  
  public void changeTexture (Texture2D newTexture) {
    StopAllCoroutines();
    previewTexture.mainTexture = newTexture;
  }

  IEnumerator doChangeTexture (Texture2D tex) {
    myTP.Play(false);
    while (myTP.enabled) {
      yield return new WaitForSeconds(0.02f);
    }
    previewTexture.mainTexture = tex;
    myTP.Play(true);
  }

  void OnDestroy () {
    if (previewTexture.mainTexture != null) {
      // Runs only when a texture is set, freeing that asset's memory.
      Resources.UnloadAsset(previewTexture.mainTexture);
    }
  }
}
