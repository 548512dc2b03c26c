using UnityEngine;

/**
 *  SpectrumAnalyzer.cs
 *  Analyzes the gained spectrum of a playing audio file
 *  by getting the highest peak in a sequential series of samples.
 *
 *  The spectrum is split into a series of frequency bands,
 *  each band covering twice the range of the previous one.
 *
 *  The analysis can be influenced by:
 *  - multiplier for influencing the over all amplification
 *  - minimum for generally flooring amplification
 *  - sqrtPasses for adjusting the taper of the frequencies
 */
public class SpectrumAnalyzer : MonoBehaviour
{
	/// <summary>
	/// Bands double in width: with 128 frequencies and 8 bands the first threshold is 128*2/2^8 =
	/// 1, then 2, 4, 8 and so on.
	/// </summary>
	private float[] freqData;
	private AudioSource mySource;
	public float updateInterval = 0.08f;
	public static SpectrumAnalyzer theInstance;
	public Material affectedMaterial;
	public float minimum = 0.4f;
	public float multiplier = 0.6f;
	public int sqrtPasses = 2;
	private int numOfFreqs = 128;
	private int numOfBands = 8;
	public float[] band;
	private int startThres;
	private float d;
	private float b;
	private int k;
	private int threshold;
	private int i;
	private int j;
	private float singleValue;

	void Awake(){
		theInstance = this;
		mySource = audio;
	}

	void Start()
	{
		freqData = new float[numOfFreqs];
		band = new float[numOfBands];
		// Starts at twice the frequency count and halves once per band, giving numOfFreqs*2 /
		// 2^numOfBands.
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
			// Passing the threshold moves to the next band and doubles its width; k stays within 8
			// bands for the default 128 and 8.
			if (i > threshold) {
				threshold = threshold * 2;
				k++;
			}
		}
		for (i=0; i<numOfBands; i++) {
			// Each square root pass flattens the taper; two passes turn 0.0625 into 0.5.
			for (j=0; j<sqrtPasses; j++) {
				band[i] = Mathf.Sqrt(band[i]);
			}
			affectedMaterial.SetFloat("_Music"+(i+1), minimum + band[i] * multiplier);
			if(band[i] > singleValue){
				singleValue = band[i];
			}
		}
		// One overall peak drives every material listed in the difficulty settings.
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
