using UnityEngine;
using System.Collections;

/// <summary>
/// The laser: fire() shoots down the ship's column and dissolves every obstacle ahead in it
/// within range; the beam shows for a moment.
/// </summary>
public class FireLaser : MonoBehaviour
{
	public float range = 40f;
	public Renderer beamRenderer;
	public float beamTime = 0.3f;
	public AudioClip fireSound;

	private Transform myTransform;

	void Awake()
	{
		myTransform = transform;
	}

	void Start()
	{
		beamRenderer.enabled = false;
	}

	public void fire()
	{
		SoundMixer.TheInstance.playClip(fireSound);

		Vector3 from = myTransform.position;
		foreach (ObstacleBase obstacle in GenerateCubes.TheInstance.groundParent.GetComponentsInChildren<ObstacleBase>())
		{
			Vector3 p = obstacle.transform.position;
			if (Mathf.Abs(p.x - from.x) < 0.5f && p.z > from.z && p.z - from.z < range && obstacle.gameObject.layer == (int)Layers.Obstacle)
			{
				obstacle.dissolve(true, true);
			}
		}

		StopAllCoroutines();
		StartCoroutine(showBeam());
	}

	private IEnumerator showBeam()
	{
		beamRenderer.enabled = true;
		yield return new WaitForSeconds(beamTime);
		beamRenderer.enabled = false;
	}
}
