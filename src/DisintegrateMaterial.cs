using UnityEngine;
using System.Collections;

public class DisintegrateMaterial : MonoBehaviour {

	private Material originalMaterial;
	public Material disintegrateMaterial;
    public AudioClip disintegrationSound;

    private Material _disMaterial;
	private Renderer myRenderer;
    public Renderer secondaryRenderer;	//for kill blocks that have a magenta tint
	public string disintegrateProperty1 = "_Perc1";
	public string disintegrateProperty2 = "_Perc2";
	//keep both in separate variables in case there's a slight offset between them
	public float offset1 = -0.1f;
	public float offset2 = 0.0f;
	public float step = 0.04f;	//amount to increment disintegration each step
	public float rate = 0.02f;	//seconds between each step
    private bool _layerSet;
    public bool replicateMusic = false;  //put the same hue-shifting as in tiles (used for the Make Music challenge)

    GameObject myObject;
	float currValue1;
	float currValue2;
	
	// Use this for initialization
	void Awake () {
		// Falls back to the first renderer found in this object or its children.
		myRenderer = renderer;
        //if either renderer isn't specified, search for the first one
        if (myRenderer == null) {
            myRenderer = gameObject.GetComponentInChildren<Renderer>();
        }
        myObject = gameObject;
        // Captured once here; OnEnable restores it so a pooled block looks whole again after
        // dissolving.
        originalMaterial = myRenderer.sharedMaterial;
	}

    void OnEnable() {
        if (originalMaterial) {
            myRenderer.sharedMaterial = originalMaterial;
            myRenderer.enabled = true;
            if (secondaryRenderer != null) {
                secondaryRenderer.sharedMaterial = originalMaterial;
                secondaryRenderer.enabled = true;
            }
        }
    }
	
    /// <summary>
    /// Begins this instance.
    /// </summary>
    public void disintegrate(bool playSound = true, bool changeLayerImmediately = false) {
        //have to create a new instance of material and assign it, rather than directly assigning (that way it could be changed)
        //could only change the material of the shared original if I wanted every instance to disintegrate at the same time
        if (_disMaterial == null) {
            // Assigning the shared material and then reading .material makes a per-object copy, so
            // only this block dissolves; later calls reuse that copy.
            myRenderer.sharedMaterial = disintegrateMaterial;
            _disMaterial = myRenderer.material; //create a copy rather than references one so the checkpoint shader stays      
        } else {
            myRenderer.sharedMaterial = _disMaterial;
        }
        if (secondaryRenderer != null) {
            // The secondary renderer shares this object's copy, so both fade together.
            secondaryRenderer.sharedMaterial = _disMaterial;
        }

        //this is to make it relatively easy to replicate the music-sync version of the shader
        if (replicateMusic) {
            // Copies the music hue value from the original material so the dissolving block keeps
            // the same tint.
            _disMaterial.SetFloat("_Music1", originalMaterial.GetFloat("_Music1"));
        }

        // Both properties restart from their offsets on every call, so a repeated disintegrate
        // replays the whole fade.
        currValue1 = offset1;
        currValue2 = offset2;
        _disMaterial.SetFloat(disintegrateProperty1, currValue1);
        _disMaterial.SetFloat(disintegrateProperty2, currValue2);

        if (playSound) {
            SoundMixer.TheInstance.playClip(disintegrationSound);
		}
		
		//if changing layer immediately (usually in the editor), it causes the "inside" colors in front to emit
		if (changeLayerImmediately) {
			// Layer 10 is the one the coroutine otherwise switches to after the first step.
			myObject.layer = 10;
		}
		
        StartCoroutine(doDisintegrate(changeLayerImmediately));
    }

    public void respawn() {
        // Stops any fade in progress before OnEnable restores the original material and shows the
        // renderers again.
        StopAllCoroutines();
        OnEnable();
    }

    IEnumerator doDisintegrate(bool layerAlreadySet) {

        _layerSet = layerAlreadySet;
        //fade both properties, in case they're slightly different at the end
        while (currValue1 < 1 && currValue2 < 1) {
			currValue1 += step * MovePlayer.TheInstance.TimeManipulation;
			currValue2 += step * MovePlayer.TheInstance.TimeManipulation;
			_disMaterial.SetFloat(disintegrateProperty1, currValue1);
            _disMaterial.SetFloat(disintegrateProperty2, currValue2);
            yield return new WaitForSeconds(rate);
            //change layer once the textures have started fading so it doesn't pop out right away
            if (!_layerSet && myObject.layer == (int)Layers.Obstacle) {
                myObject.layer = 10;
                _layerSet = true;
            }
        }

        // Hides the block once the fade ends; the material copy is kept for the next call.
        myRenderer.enabled = false;
        if (secondaryRenderer != null) {
            secondaryRenderer.enabled = false;
        }
    }
	
	public void SetOriginalMaterial(Material newMaterial) {
		originalMaterial = newMaterial;
	}

}
