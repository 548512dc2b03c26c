/*
 * Toggles a hole between empty and filled: filled shows the child mesh and turns off every child
 * collider, empty does the reverse. Once filled it stays filled until OnEnable clears the latch
 * and empties it again.
 */
using UnityEngine;

public class FillHoles : MonoBehaviour
{
    private bool _activated;

    private MeshRenderer fillRenderer;

    private Collider[] emptyColliders;

	private Transform myTransform;

    void Awake()
    {
        this.myTransform = this.gameObject.transform;
        this.fillRenderer = this.gameObject.GetComponentInChildren<MeshRenderer>();
        this.emptyColliders = this.gameObject.GetComponentsInChildren<Collider>();
    }

    void OnEnable()
    {
        this._activated = false;
        this.fillHole(false);
    }
	
	int Row
	{
		get
		{
			return (int)this.myTransform.localPosition.x;
		}
	}
	
    public void fillHole(bool filled)
    {
        // Latch: after a call with true, later calls, including false, are ignored.
        if (this._activated) return;

        this._activated = filled;
        this.fillRenderer.enabled = filled;
		foreach(Collider c in emptyColliders)
			c.enabled = !filled;		
    }
 
}
