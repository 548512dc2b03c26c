/*
 * Lowers a child cube through a PositionCube helper at most once per enable. lowerObstacle does
 * the move and records that it ran; makeEmptyIfActivated blocks any further lowering and, if a
 * lowering happened, repeats the move with the wall layer value. OnEnable clears both flags for
 * reuse.
 */
using UnityEngine;

public class LowerObstacles : MonoBehaviour 
{

    private bool _alreadyDone;
    private bool _activated;

    private PositionCube positionScript;
    private GameObject cube;

    void Start()
    {
        // The cube is the object holding the DisintegrateMaterial among this object's children.
        this.cube = this.gameObject.GetComponentInChildren<DisintegrateMaterial>().gameObject;
        this._alreadyDone = false;
        this._activated = false;
        this.positionScript = this.gameObject.GetComponent<PositionCube>();
    }
    
    public void lowerObstacle()
    {
        if (!this._alreadyDone)
        {
            // Recorded so makeEmptyIfActivated knows whether to act.
            this._activated = true;
            this.positionScript.raiseTo(-1.0f, this.cube, 10);
            this._alreadyDone = true;
        }
    }

    /// <summary>
    /// Blocks any later lowering, and puts a lowered obstacle on the wall layer.
    /// </summary>
    public void makeEmptyIfActivated()
    {
        this._alreadyDone = true;
        if (this._activated)
        {
            this.positionScript.raiseTo(-1.0f, this.cube, (int)Layers.Wall);
        }
    }

	void OnEnable ()
    {
        this._alreadyDone = false;
        this._activated = false;
	}
}
