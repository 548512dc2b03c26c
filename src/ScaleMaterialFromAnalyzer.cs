/*
 * Every freq seconds, the named float on the material is set to 1 + scaleMultiplier * band[0]; a
 * multiplier of 2 and a band of 0.25 give 1.5. The loop starts only if an analyzer instance exists
 * at Start.
 */
using UnityEngine;
using System.Collections;

public class ScaleMaterialFromAnalyzer : MonoBehaviour
{
	public float scaleMultiplier ;
	public Material materialToScale;
	public string scaleProperty;
	public float freq = .02f;
	
	void Start () {
		if (SpectrumAnalyzerMultiMaterial.theInstance != null) {
			StartCoroutine(doScale());
		}
	}
	
	IEnumerator doScale() {
		while (true) {
			if (SpectrumAnalyzerMultiMaterial.theInstance.band.Length > 0) {
				materialToScale.SetFloat(scaleProperty, 1f + scaleMultiplier * SpectrumAnalyzerMultiMaterial.theInstance.band[0]);
			}
			yield return new WaitForSeconds(freq);
		}
	}
}
