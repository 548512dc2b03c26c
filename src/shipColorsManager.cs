/*
 * Keeps five editable colours for one ship, read per channel from PlayerPrefs or taken from
 * defaultColors. It pushes them into the _C1 to _C5 properties of each ship material and into the
 * shared colour buttons. The RGB sliders, selected slot and save button all come from the
 * ShipsManager singleton, so setupValues must run when this ship becomes the one being edited.
 * loadedColors mirrors the last saved or loaded state, and comparing it with colors drives the
 * save button. OnDisable shows loadedColors again, so unsaved edits are not left on the materials.
 */
using UnityEngine;

public class shipColorsManager : MonoBehaviour {
	
	public string shipName;
	public Color[] defaultColors;
	private int i;
	private int j;
	private bool different;
	public Material[] shipMaterial;
	/// <summary>
	/// Both arrays are fixed at five slots, so defaultColors needs at least five entries.
	/// </summary>
	private Color[] colors = new Color[5];
	private Color[] loadedColors = new Color[5];


	public UISlider redSlider{
		get{ return ShipsManager.instance.redSlider;}
	}

	public UISlider greenSlider{
		get{ return ShipsManager.instance.greenSlider;}
	}

	public UISlider blueSlider{
		get{ return ShipsManager.instance.blueSlider;}
	}

	private int currentColor{
		get{ return ShipsManager.instance.currentColor;}
	}

	private UIWidget[] colorButtons{
		get{ return ShipsManager.instance.colorButtons;}
	}

	private UILabel shipNameLabel{
		get{ return ShipsManager.instance.shipNameLabel;}
	}

	private UIButton saveButton{
		get{ return ShipsManager.instance.saveButton;}
	}

	void Awake(){
		loadFromUserPrefs ();
		setMaterialValues ();
	}

	private bool setup=false;

	/// <summary>
	/// Any slider callbacks fired while setSliderValues runs see setup as true, so they skip
	/// writing into colors and only refresh the save state.
	/// </summary>
	public void setupValues(){
		setup = true;
		shipNameLabel.text = shipName;
		loadFromUserPrefs ();
		setSliderValues ();

		setMaterialValues ();

		setup = false;
	}
	
	private void loadFromUserPrefs(){
		for (i=0; i<colors.Length; i++) {
			// A slot is loaded only when all three channels are stored; alpha is not stored, so
			// loaded colours get alpha 1.
			if(PlayerPrefs.HasKey(shipName+"_c"+i+"_r")&&PlayerPrefs.HasKey(shipName+"_c"+i+"_g")&&PlayerPrefs.HasKey(shipName+"_c"+i+"_b")){
				colors[i]=new Color(PlayerPrefs.GetFloat(shipName+"_c"+i+"_r"),PlayerPrefs.GetFloat(shipName+"_c"+i+"_g"),PlayerPrefs.GetFloat(shipName+"_c"+i+"_b"));
				loadedColors[i]=colors[i];
				
			}else{
				colors[i] = defaultColors[i];
				loadedColors[i]=colors[i];
				//default
			}
		} 
	}

	private void reloadDefaults(){
		for (i=0; i<colors.Length; i++) {

				colors[i] = defaultColors[i];
				loadedColors[i]=colors[i];
				//default
			PlayerPrefs.DeleteKey(shipName+"_c"+i+"_r");
			PlayerPrefs.DeleteKey(shipName+"_c"+i+"_g");
			PlayerPrefs.DeleteKey(shipName+"_c"+i+"_b");


		} 
	}
	
	public void saveToUserPrefs(){
		for (i=0; i<colors.Length; i++) {
			PlayerPrefs.SetFloat(shipName+"_c"+i+"_r",colors[i].r);
			PlayerPrefs.SetFloat(shipName+"_c"+i+"_g",colors[i].g);
			PlayerPrefs.SetFloat(shipName+"_c"+i+"_b",colors[i].b);
			// Syncing loadedColors makes checkDifferences disable the save button.
			loadedColors[i]=colors[i];
				
		} 
		checkDifferences ();
	}
	
	public void setSliderValues(){
		redSlider.value = colors [currentColor].r;
		greenSlider.value = colors [currentColor].g;
		blueSlider.value = colors [currentColor].b;
	}
	
	public void setValuesFromSliders(){
		if (!setup) {
			// UISlider.current tells which slider fired, and only that channel of the selected
			// slot changes.
			if(UISlider.current==redSlider)
				colors[currentColor].r = UISlider.current.value;
			else if (UISlider.current==greenSlider)
				colors[currentColor].g = UISlider.current.value;
			else if (UISlider.current==blueSlider)
				colors[currentColor].b = UISlider.current.value;

			setMaterialValues ();
		}

		checkDifferences ();

	}
	
	private void setMaterialValues(){
		foreach(Material material in shipMaterial){
			material.SetColor("_C1",colors[0]);
			material.SetColor("_C2",colors[1]);
			material.SetColor("_C3",colors[2]);
			material.SetColor("_C4",colors[3]);
			material.SetColor("_C5",colors[4]);

		}
		colorButtons [0].color = colors[0];
		colorButtons [1].color = colors[1];
		colorButtons [2].color = colors[2];
		colorButtons [3].color = colors[3];
		colorButtons [4].color = colors[4];

	}

	public void reset(){
		reloadDefaults ();
		setSliderValues ();
		setMaterialValues ();
	}

	private void checkDifferences(){
		different = false;
		for (i=0; i<colors.Length; i++) {
			if(colors[i]!=loadedColors[i])
				different = true;
			
		}

		enableSave (different);
	}

	private void enableSave(bool enabled){
        
		// If the save button holds keyboard focus when it is disabled, it is first sent a
		// left-arrow OnKey message and an unhighlight.
		if(!enabled && UICamera.selectedObject==saveButton.gameObject){
            saveButton.SendMessage("OnKey", KeyCode.LeftArrow, SendMessageOptions.DontRequireReceiver);
			saveButton.SendMessage("keyboardHighLight",false);
		}
		saveButton.isEnabled = enabled;
		saveButton.UpdateColor (enabled, true);

	}

	/// <summary>
	/// Shows the saved colours without touching colors, so the edits stay in the array until
	/// setupValues reloads from PlayerPrefs.
	/// </summary>
	public void resetLoadedColors(){

		foreach(Material material in shipMaterial){
			material.SetColor("_C1",loadedColors[0]);
			material.SetColor("_C2",loadedColors[1]);
			material.SetColor("_C3",loadedColors[2]);
			material.SetColor("_C4",loadedColors[3]);
			material.SetColor("_C5",loadedColors[4]);
			
		}
		colorButtons [0].color = loadedColors[0];
		colorButtons [1].color = loadedColors[1];
		colorButtons [2].color = loadedColors[2];
		colorButtons [3].color = loadedColors[3];
		colorButtons [4].color = loadedColors[4];
	}

	void OnDisable(){
		resetLoadedColors ();
	}


	
}
