/*
 * An obstacle sphere that waits until told it is in position, then wakes the first frame the
 * player is moving, plays its activation clip and slides along local z each frame. Pooled reuse
 * goes through OnEnable, which resets flags, position and renderer. Trigger contacts dissolve
 * obstacles it hits, end it on a player hit when the player allows, and dissolve it silently on a
 * shield. Once finished, Update does nothing until the object is enabled again.
 */
using UnityEngine;

public class EnergyBall : ObstacleBase
{
    /// <summary>
    /// Negative by default, so with a positive player speed it moves toward negative local z.
    /// </summary>
    public float speed = -1.0f;

    private bool _active;
    private bool _finished;
    private bool _inPosition;

    private float _mspeed;

    private Transform myTransform;
    private Renderer myRenderer;

    private Vector3 _localposition = new Vector3(0, 0.8f, 0);

    public AudioClip activationSFX;

    private DisintegrateMaterial disMat;
    
    void Awake()
    {
        this.myTransform = this.transform;
        this.myRenderer = this.renderer;
		// Falls back to a child renderer when the object itself has none.
		if (this.myRenderer == null)
		{
			this.myRenderer = this.gameObject.GetComponentInChildren<Renderer>();
		}	
        this.disMat = this.gameObject.GetComponentInChildren<DisintegrateMaterial>();
    }

    void Start()
    {
        this._finished = false;
        this._inPosition = false;
        this._active = false;
    }

    void Update()
    {
        if (this._finished)
        {
            return;
        }

        if (this._inPosition)
        {
            if (!this._active)
            {
                if (MovePlayer.TheInstance.isMoving)
                {
                    this._active = true;
                    SoundMixer.TheInstance.playClip(this.activationSFX);
                }
            }

            if (this._active)
            {
                // Recomputed every frame, so changes to player speed or time factor apply at once;
                // e.g. speed -1, player speed 8 and factor 1 give -8 units per second.
                this._mspeed = this.speed * MovePlayer.TheInstance.Speed * MovePlayer.TheInstance.TimeManipulation;
                this.myTransform.Translate(0, 0, this._mspeed * Time.deltaTime);
            }
        }
    }

    void OnEnable()
    {
        // Reuse reset; it relies on Awake having cached the transform and renderer, which Unity
        // runs before the first OnEnable.
        this._finished = false;
        this._inPosition = false;
        this._active = false;
        this.myTransform.localPosition = this._localposition;
        this.myRenderer.enabled = true;
    }

    public override void inPosition()
    {
        this._inPosition = true;
    }

    void OnTriggerEnter(Collider other)
    {
        int layer = other.gameObject.layer;

        if (layer == (int)Layers.Obstacle)
        {
            foreach (ObstacleBase o in other.GetComponentsInChildren<ObstacleBase>())
            {
                // Every ObstacleBase under the hit object is dissolved with sound and an immediate
                // layer change.
                o.dissolve(true,true);
            }
        }
        else if (layer == (int)Layers.Player)
        {
            if (MovePlayer.TheInstance.shouldDestroyObstacle())
            {
                this.selfDestroy(true, false);
            }
        }
        else if (layer == (int)Layers.Shield)
        {
            this.dissolve(false,true);
        }
    }

	public override void dissolve(bool playSound = true, bool setLayerImmediately = false)
    {
        this.selfDestroy(playSound, setLayerImmediately);
    }


    private void selfDestroy(bool playSound, bool setLayerImmediately)
    {
        // Setting finished stops movement in Update whatever layer the sphere is on.
        this._active = false;
        this._finished = true;

        // Only an obstacle-layer sphere shows the disintegrate effect; otherwise it just stops
        // where it is.
        if (this.gameObject.layer == (int)Layers.Obstacle)
        {
            this.disMat.disintegrate(playSound, setLayerImmediately);
        }
    }
}
