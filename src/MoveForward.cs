/*
 * Moves an object along its local forward axis at a speed scaled by the player's time-manipulation
 * factor. Once a second it checks whether the object has fallen more than destroyDistance behind
 * the player on z, and if so it pools or destroys the object.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour {
	
	public float speed = 1f;
	public bool poolAfterComplete;
	private float destroyDistance = 10f;
	
	// Cache
	private Transform myTransform;         // Our cache of transform. Top priority for optimisation!!!
	private Transform playerTransform;
	
	// Use this for initialization
	void Awake () {
		myTransform = this.gameObject.transform;
	}
	
	void Start(){
		playerTransform = MovePlayer.TheInstance.transform;		
	}
	
	// Update is called once per frame
	void Update () {
		// TimeManipulation scales the movement, so a value of 0 freezes the object in place.
		myTransform.Translate(Vector3.forward*speed*Time.deltaTime*MovePlayer.TheInstance.TimeManipulation);
	}
	
	void CheckTooFar()
	{
		if(playerTransform && !MovePlayer.TheInstance.isDead)
		{
			// For example, with the player at z=25 and the object at z=14, the gap is 11, which
			// exceeds 10, so the object is removed.
			if(playerTransform.position.z - myTransform.position.z > destroyDistance)
			{
				disappear();
			}
		}
	}
	
	void OnEnable()
	{
		InvokeRepeating("CheckTooFar",1,1);
	}
	
	public void disappear()
	{
		if(poolAfterComplete)
		{
			// OnEnable registers CheckTooFar again on each reuse, so the repeat is cancelled
			// before pooling to avoid running two checks at once.
			CancelInvoke();
			ObjectPool.instance.PoolObject(this.gameObject);
		}else{
			DestroyObject(this.gameObject);		
		}
	}
}
