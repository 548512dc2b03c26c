/*
 * At startup, tints the torus material with the chosen color, gives each circle material the
 * circle texture, and turns off the named shader keyword on those and on the other listed
 * materials.
 */
using UnityEngine;

public class mainMenuMaterialSetUp : MonoBehaviour {	
	public Material toroideMaterial;
	public Color color;
	public Material[] cerchiMaterials;
	public Texture2D textureCerchi;
	
	public Material[] otherMaterialsToRestore;
	public string keyword = "SIMPLE";

	// Use this for initialization
	void Start () {
		toroideMaterial.SetColor("_Color", color);
		
		
		foreach(Material m in cerchiMaterials)
		{
			m.SetTexture("_MainTex", textureCerchi);
			m.DisableKeyword(keyword);
			
		}
		foreach (Material m in otherMaterialsToRestore)
		{
			m.DisableKeyword(keyword);
		}
	}

}
