/*
 * A missile obstacle that, once in position, waits until it is in the player's column, ahead of
 * the player, and the player is moving and alive, then plays a clip, starts spinning and flies
 * along its own y axis. Its speed is fixed at the moment of activation. OnEnable restores
 * position, rotation, spin and renderer for reuse. Contact with an obstacle, the player or a
 * shield ends its flight through selfDestroy, which disintegrates it only while on the obstacle
 * layer.
 */
using UnityEngine;

public class MissleActivation : ObstacleBase
{
    private float speed = -1.0f;

    private bool _active;
    private bool _finished;
    private bool _inPosition;

    private float _mspeed;

    private SpinMissile spinScript;

	private Transform myTransform;
    private Transform playerTransform;
    private Renderer myRenderer;

    private Vector3 _localposition = new Vector3(0, 0.8f, 0);
    private Vector3 _eulerAngles = new Vector3(90, 0, 0);

    public AudioClip activationSFX;

    private DisintegrateMaterial disMat;

    void Awake()
    {
        this.spinScript = this.gameObject.GetComponent<SpinMissile>();
        this.myTransform = this.transform;
		this.myRenderer = this.renderer;
        this.disMat = this.gameObject.GetComponentInChildren<DisintegrateMaterial>();
    }

    void Start()
    {
		this.playerTransform = MovePlayer.TheInstance.transform;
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
	            // Checked every frame until true; once active, the missile never goes back to
	            // waiting.
	            this._active = (sameColumnAsPlayer() && aheadOfPlayer() && MovePlayer.TheInstance.isMoving && !MovePlayer.TheInstance.isDead);
                if (this._active)
                {
                    SoundMixer.TheInstance.playClip(this.activationSFX);
					// Captured once, so later changes to player speed or time factor leave this
					// flight unchanged; e.g. -1 × 8 × 1 gives -8 units per second and a spin of
					// -240.
					this._mspeed = this.speed * MovePlayer.TheInstance.Speed * MovePlayer.TheInstance.TimeManipulation;
	                this.spin(this._mspeed*30.0f);
	            }
			}
	
	        if (this._active)
	        {
	            // Translate works in the missile's own space, whose orientation OnEnable resets.
	            this.myTransform.Translate(0,this._mspeed*Time.deltaTime,0);
	        }
		}
    }

    void OnEnable()
    {
		this._finished = false;
		this._inPosition = false;
        this._active = false;
        this.spin(0);
        this.myTransform.localPosition = this._localposition;
        this.myTransform.eulerAngles = this._eulerAngles;
        this.myRenderer.enabled = true;
    }
    
    private void spin(float speed)
    {
        this.spinScript.speed = speed;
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
			// Obstacle contact destroys this missile and also dissolves any obstacles under the
			// other collider.
			this.selfDestroy(true,false);
			foreach (ObstacleBase o in other.GetComponentsInChildren<ObstacleBase>())
			{
				// Obstacles under the other collider dissolve silently and without an immediate
				// layer change.
				o.dissolve(false, false);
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
			this.dissolve(false, true);
		}
    }
    
    public override void dissolve(bool playSound = true, bool setLayerImmediately = false)
    {
        this.selfDestroy(playSound,setLayerImmediately);
    }


    private void selfDestroy(bool playSound, bool setLayerImmediately)
    {
        this._active = false;
        this._finished = true;
        // Stops the spin as well as the flight.
        this.spin(0);
			
        // Disintegrates only while on the obstacle layer; otherwise it just stops, with no visual
        // effect.
        if (this.gameObject.layer == (int)Layers.Obstacle)
        {
            this.disMat.disintegrate(playSound,setLayerImmediately);
        }
    }

    private bool sameColumnAsPlayer()
    {
        // Within 0.4 units on x counts as the same column; a player at 1.0 matches a missile at
        // 1.3 but not one at 1.5.
        return Mathf.Abs(this.playerTransform.localPosition.x - this.myTransform.position.x) < 0.4f;
    }

    private bool aheadOfPlayer()
    {
        // Also false in attract mode, so missiles do not launch then.
        return (this.playerTransform.localPosition.z < this.myTransform.position.z && !MovePlayer.TheInstance.AttractMode);
    }


}
