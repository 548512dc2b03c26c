/*
 * Fades the renderer's shared material "_Alpha" from 0 up to targetAlpha after startDelay when
 * enabled, and back down to 0 when dissolve is called. Dissolve stops the fade-in first. Being the
 * shared material, every object using it fades together.
 */
using UnityEngine;
using System.Collections;

public class FadeInCheckpoint : MonoBehaviour {

	private Material affectedMaterial;
    public float targetAlpha = 0.7f;

	public float startDelay = 1f;
	public float rate = 0.5f;	//in seconds
	public float increment = 0.1f;
    private float decrement;

	// Use this for initialization
	void Awake () {
		affectedMaterial = renderer.sharedMaterial;
        // Fade-out steps are twice the fade-in size, e.g. 0.2 with the default 0.1.
        decrement = increment * 2f;
	}
	
	void OnEnable() {
		StartCoroutine(fadeIn());
	}
	
	IEnumerator fadeIn() {
		float curr = 0f;
		affectedMaterial.SetFloat("_Alpha", curr);
		yield return new WaitForSeconds(startDelay);
		while (curr < targetAlpha) {
			// Step scales with player speed: at Speed 8 it adds exactly increment.
			curr += increment * MovePlayer.TheInstance.Speed/8f;
            if (curr > targetAlpha) {
                curr = targetAlpha;
            }
			affectedMaterial.SetFloat("_Alpha", curr);
			yield return new WaitForSeconds(rate);
		}
	}

    public void dissolve() {
        StopAllCoroutines();
        StartCoroutine(fadeOut());
    }

    IEnumerator fadeOut() {
        // Starts from the current alpha, so an unfinished fade-in fades out from where it stopped.
        float curr = affectedMaterial.GetFloat("_Alpha");
        yield return new WaitForSeconds(startDelay);
	    //run slightly slower to last about as long as score animation
        while (curr > 0f) {
            curr -= decrement;
            if (curr < 0f) {
                curr = 0f;
            }
            affectedMaterial.SetFloat("_Alpha", curr);
            yield return new WaitForSeconds(rate);
        }
    }
}
