using UnityEngine;
using System.Collections;

/// <summary>
/// The warning over a column before a death ray fires down it: blinks `blinks` times, one blink an
/// interval, with a beep each.
/// </summary>
public class DeathRayNotification : MonoBehaviour
{
	public Renderer warningRenderer;
	public AudioClip beep;
	public int blinks = 3;

	public void StartNotification(float interval)
	{
		StopAllCoroutines();
		StartCoroutine(notify(interval));
	}

	private IEnumerator notify(float interval)
	{
		for (int i = 0; i < blinks; i++)
		{
			warningRenderer.enabled = true;
			SoundMixer.TheInstance.playClip(beep);
			yield return new WaitForSeconds(interval / 2);
			warningRenderer.enabled = false;
			yield return new WaitForSeconds(interval / 2);
		}
	}
}
