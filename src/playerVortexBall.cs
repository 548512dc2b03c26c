/*
 * One ball's renderer is wrapped here so the vortex can show or hide it and swap its shared
 * material.
 */
using UnityEngine;

public class playerVortexBall : MonoBehaviour
{
	private Renderer myRenderer;
	
	void Awake () {
		myRenderer = gameObject.renderer;
	}
	
	public void SetRenderer(bool enabled) {
		myRenderer.enabled = enabled;
	}
	
	public void SetMaterial(Material m) {
		myRenderer.sharedMaterial = m;
	}
}
