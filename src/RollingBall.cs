/*
 * A ball obstacle that, once in position, rolls side to side along local x between world x -4.35
 * and 4.35, spinning about z in step with its motion and scaled each frame by the player's speed
 * and time factor. Walls and other obstacles reverse it; a player hit dissolves it when the player
 * allows and the ball is on the obstacle layer; a shield dissolves it silently. OnEnable restores
 * position, rotation, speed and renderer for pooled reuse, and setBoundaries does nothing.
 */
using UnityEngine;

public class RollingBall : RollingObstacleBase
{
    public float speed = 10.0f;

    private float rotationSpeed = 4.0f;
    private bool roll;
    private float _origSpeed;
    private Transform myTransform;
    private Renderer myRenderer;
    private DisintegrateMaterial disMat;

    private Vector3 _localposition = new Vector3(0, 0.8f, 0);
    private Vector3 _eulerAngles = new Vector3(0, 0, 0);
    private Vector3 _lpos;
    private float _x;

    void Awake()
    {
        // Kept so OnEnable can undo sign flips from bounces.
        this._origSpeed = this.speed;
        this.myTransform = this.gameObject.transform;
        this.myRenderer = this.renderer;
        this.disMat = this.gameObject.GetComponent<DisintegrateMaterial>();
    }

    void Start()
    {
        this.roll = false;
    }

    void Update()
    {
        if (this.roll) 
        {
            this._lpos = this.myTransform.localPosition;
			this._x = this.myTransform.position.x;
			// Abs keeps the new direction while the ball stays past the edge, so it does not flip
			// every frame.
			if (this._x < -4.35)
			{
               this.speed = Mathf.Abs(this.speed);
            }
            else if (this._x > 4.35)
            {
                this.speed = -Mathf.Abs(this.speed);
            }
            // Spin in degrees is 4 times the linear rate with opposite sign: speed 10, player
            // speed 1, factor 1 give -40 degrees per second.
            this.myTransform.Rotate(Vector3.forward, -speed*MovePlayer.TheInstance.Speed*MovePlayer.TheInstance.TimeManipulation*Time.deltaTime * this.rotationSpeed);

            this._lpos.x = this.myTransform.localPosition.x + this.speed*MovePlayer.TheInstance.Speed*MovePlayer.TheInstance.TimeManipulation*Time.deltaTime;
            this._lpos.y = this.myTransform.localPosition.y;
            this._lpos.z = this.myTransform.localPosition.z;

            this.myTransform.localPosition = this._lpos;
        }
    }

	public override void inPosition()
	{
		this.startRolling();
	}
	
    void OnEnable()
    {
        this.roll = false;
        this.transform.localPosition = this._localposition;
        this.transform.eulerAngles = this._eulerAngles;
        this.speed = this._origSpeed;
        this.myRenderer.enabled = true;
    }
    
    private void startRolling()
    {
        this.roll = true;
    }

    void OnTriggerEnter(Collider other)	
    {
        int layer = other.gameObject.layer;

        if (layer == (int)Layers.Wall)
        {
            // Walls and obstacles both just flip the current direction.
            this.invertDirection();
        }
        else if (layer == (int)Layers.Obstacle)
        {
            this.invertDirection();
        }
        else if (layer == (int)Layers.Player)
        {
            // The Player branch dissolves the ball only while it is on the obstacle layer.
            if (MovePlayer.TheInstance.shouldDestroyObstacle() && this.gameObject.layer == (int)Layers.Obstacle)
            {
                this.dissolve(true);
            }
        }
        else if (layer == (int)Layers.Shield)
        {
            this.dissolve(false,true);
        }
    }
    
    public override void dissolve(bool playSound, bool setLayerImmediately = false)
    {
        // disMat comes from this object itself, not a child.
        this.disMat.disintegrate(playSound, setLayerImmediately);
    }

    public override void invertDirection()
    {
        this.speed = -this.speed;
    }

    public override void setBoundaries(float left, float right, int width)
    {
        
    }
}
