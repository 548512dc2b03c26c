using UnityEngine;
using System.Collections;

/// <summary>
/// The energy sphere around the ship: while enabled its collider (on the shield collider layer)
/// dissolves what it touches before the ship does; when disabled it fades out, and only then is it
/// completely off.
/// </summary>
public class PlayerEnergySphere : PowerUpEffect
{
	public Renderer sphereRenderer;
	public Collider sphereCollider;
	public Material mainMaterial;
	public Material fadeMaterial;
	public string fadeProperty = "_Perc1";
	public float step = 0.04f;
	public float rate = 0.02f;
	public float rotationSpeed = 20f;

	private float _fade;
	private Transform myTransform;

	void Start()
	{
		myTransform = transform;
		if (!isEnabled)
		{
			sphereRenderer.enabled = false;
			sphereCollider.enabled = false;
		}
	}

	void Update()
	{
		if (!isCompletelyDisabled)
		{
			myTransform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime * MovePlayer.TheInstance.TimeManipulation * MovePlayer.TheInstance.Speed);
		}
	}

	public override bool isEnabled
	{
		get { return base.isEnabled; }
		set
		{
			if (value != base.isEnabled)
			{
				base.isEnabled = value;
				StopAllCoroutines();
				if (value)
				{
					isCompletelyDisabled = false;
					_fade = 0;
					sphereRenderer.sharedMaterial = mainMaterial;
					sphereRenderer.enabled = true;
					sphereCollider.enabled = true;
				}
				else
				{
					StartCoroutine(fadeOut());
				}
			}
		}
	}

	private IEnumerator fadeOut()
	{
		sphereRenderer.sharedMaterial = fadeMaterial;
		while (_fade < 1)
		{
			_fade += step * MovePlayer.TheInstance.TimeManipulation;
			fadeMaterial.SetFloat(fadeProperty, _fade);
			yield return new WaitForSeconds(rate);
		}
		sphereRenderer.enabled = false;
		sphereCollider.enabled = false;
		isCompletelyDisabled = true;
	}
}
