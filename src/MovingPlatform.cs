/*
 * A platform that, once in position, slides back and forth along local x between set x bounds, at
 * speed scaled by the player's speed and time factor. setBoundaries sets those bounds and shows as
 * many extension pieces and fall colliders as the width allows. It reverses on meeting a
 * ghost-block object at the same z that is not its own child; extensions forward their trigger
 * hits here. Its dissolve does nothing.
 */
using UnityEngine;

public class MovingPlatform : RollingObstacleBase
{
    public float speed = 10.0f;
    private bool roll;
    private float _origSpeed;
    private Transform myTransform;

    private Vector3 _localposition = new Vector3(0, 0.45f, 0);
    private Vector3 _lpos;
    private float _x;

    private float _minX = -4.0f;
    private float _maxX = 4.0f;

    public GameObject[] extensions;
	public GameObject[] extensionFallColliders;
    private GameObject otherObject;
    private bool _extensionActive;

    void Awake()
    {
        // Saved so OnEnable can restore the set value after bounces flip its sign.
        this._origSpeed = this.speed;
        this.myTransform = this.gameObject.transform;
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
            // Bounds are checked on world x; Abs fixes the direction, so while still past the left
            // bound speed stays positive instead of flipping every frame.
            if (this._x < this._minX)
            {
                this.speed = Mathf.Abs(this.speed);
            }
            else if (this._x > this._maxX)
            {
                this.speed = -Mathf.Abs(this.speed);
            }

            this._lpos.x = this.myTransform.localPosition.x + this.speed*MovePlayer.TheInstance.Speed*MovePlayer.TheInstance.TimeManipulation*Time.deltaTime;
            this._lpos.y = this.myTransform.localPosition.y;
            this._lpos.z = this.myTransform.localPosition.z;

            this.myTransform.localPosition = this._lpos;
        }
    }

    void OnEnable()
    {
        this.roll = false;
        this.transform.localPosition = this._localposition;
        this.speed = this._origSpeed;
    }

    private void startRolling()
    {
        this.roll = true;
    }

    public override void dissolve(bool playSound, bool setLayerImmediately)
    {
        
    }

    public void OnTriggerEnter(Collider other)
    {
        this.otherObject = other.gameObject;

        // Skips ghost blocks parented to this platform, so its own pieces do not reverse it.
        if (this.otherObject.layer == (int)Layers.GhostBlock && this.otherObject.transform.parent != this.myTransform)
        {
            // Exact float equality on z: only blocks in exactly the same row count.
            if (this.otherObject.transform.position.z == this.myTransform.position.z)
            {
                this.invertDirection();
            }
        }
    }

    public override void inPosition()
    {
        this.startRolling();
    }

    public override void invertDirection()
    {
        this.speed = -this.speed;
    }

    public override void setBoundaries(float left, float right, int width)
    {
        this._minX = left;
        this._maxX = right;

        for (int i = 0; i < this.extensions.Length; i++)
        {
            // Extension i shows when i < width - 1: width 3 shows extensions 0 and 1, width 1
            // shows none. extensionFallColliders must be at least as long as extensions.
            this._extensionActive = i < width - 1;

            this.extensions[i].SetActive(this._extensionActive);
            this.extensionFallColliders[i].SetActive(this._extensionActive);
        }
    }
}
