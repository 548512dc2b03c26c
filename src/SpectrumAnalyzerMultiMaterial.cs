using UnityEngine;

/**
 *  SpectrumAnalyzerMultiMaterial.cs
 *  Analyzes the gained spectrum of a playing audio file
 *  by getting the highest peak in a sequential series of samples.
 *
 *  The spectrum is split into one frequency band per affected material,
 *  each band covering twice the range of the previous one.
 *
 *  The analysis can be influenced by:
 *  - multiplier for influencing the over all amplification
 *  - maximum for limiting amplification
 *  - minimum for generally flooring amplification
 *  - sqrtPasses for adjusting the taper of the frequencies
 */
public class SpectrumAnalyzerMultiMaterial : MonoBehaviour
{
	/// <summary>
	/// Same doubling-band analysis, with one band per material and the output capped at maximum.
	/// </summary>
	private float[] freqData;
	private AudioSource mySource;
	public float updateInterval = 0.08f;
	public static SpectrumAnalyzerMultiMaterial theInstance;
	public Material[] affectedMaterials;
	public float minimum = 0.4f;
	public float multiplier = 0.6f;
	public float maximum = 1.0f;
	public int sqrtPasses = 2;
	public int numOfFreqs = 128;
	private int numOfBands;
	public float[] band;
	private int startThres;
	private float d;
	private float b;
	private int k;
	private int threshold;
	private int i;
	private int j;
	private  float singleValue;

	void Awake(){
		theInstance = this;
		mySource = audio;
	}

	void Start()
	{
		// Materials come from the difficulty settings when a DifficultyManager exists; otherwise
		// the inspector array must be non-empty, or the band array is empty.
		if(DifficultyManager.TheInstance!=null){
			affectedMaterials = DifficultyManager.TheInstance.currentDifficultySettings.cylinderMaterials;		
		}
		numOfBands = affectedMaterials.Length;
		freqData = new float[numOfFreqs];
		band = new float[numOfBands];
		// With 128 frequencies and 4 materials this gives 256/16 = 16, so the bands are 0-16,
		// 17-32, 33-64 and 65-127.
		startThres = numOfFreqs * 2;
		for(int i=0; i<numOfBands; i++) {
			band[i] = 0;
			startThres = startThres/2;
		}
		InvokeRepeating("analyze", 0.0f, updateInterval);
	}

	void analyze()
	{
		mySource.GetSpectrumData(freqData, 0, FFTWindow.Rectangular);
		for (i=0; i<numOfBands; i++) {
			band[i]=0;
		}
		k=0;
		threshold = startThres;
		singleValue = 0;
		for (i=0; i<numOfFreqs; i++) {
			d = freqData[i];
			b = band[k];
			if (d>b) {
				band[k] = d;
			}
			if (i > threshold) {
				threshold = threshold * 2;
				k++;
				// Clamped because the band count follows the material count, and with many bands
				// the threshold can stay small and k would run past the last band.
				k = Mathf.Min(numOfBands-1, k);
			}
		}
		for (i=0; i<numOfBands; i++) {
			for (j=0; j<sqrtPasses; j++) {
				band[i] = Mathf.Sqrt(band[i]);
			}
			// Capped at maximum so loud peaks cannot push the shader value past it.
			affectedMaterials[i].SetFloat("_Music1", Mathf.Min(minimum + band[i] * multiplier, maximum));
			if(band[i] > singleValue){
				singleValue = band[i];
			}
		}
		if(DifficultyManager.TheInstance!=null){
			foreach(Material mat in DifficultyManager.TheInstance.currentDifficultySettings.musicMaterials){
				mat.SetFloat("_Music1", DifficultyManager.TheInstance.currentDifficultySettings.musicMinimum + singleValue*DifficultyManager.TheInstance.currentDifficultySettings.musicMultiplier);
			}
			foreach(Material mat in DifficultyManager.TheInstance.currentDifficultySettings.musicMaterials2){
				mat.SetFloat("_Music1", DifficultyManager.TheInstance.currentDifficultySettings.musicMinimum2 + singleValue*DifficultyManager.TheInstance.currentDifficultySettings.musicMultiplier2);
			}
		}
	}
}
