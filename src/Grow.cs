/*
 * Grows the object's scale along a direction each frame, at a rate scaled by player speed and time
 * manipulation. Growth stops once the scale vector's length passes maximum, and resetSize restores
 * a scale of (1, 1, 1).
 */
using UnityEngine;

public class Grow : MonoBehaviour
{
	private Transform myTransform;
	public float speed = 1.0f;
	public Vector3 vector = Vector3.up;
	public float maximum = 30.0f;
	
	private Vector3 _localScale = new Vector3(1f, 1f, 1f);
	
	private void Awake()
	{
		myTransform = this.gameObject.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 newScale = myTransform.localScale;
		
		// Compares the length of the whole scale vector; (1, 1, 1) starts at about 1.73.
		if(newScale.magnitude <= maximum)
		{
			Vector3 change = vector * speed * Time.deltaTime * MovePlayer.TheInstance.Speed * MovePlayer.TheInstance.TimeManipulation;
			
			myTransform.localScale = newScale + change;
		}
	}
	
	public void resetSize()
	{
		// myTransform is assigned in Awake; before that, the reset is skipped.
		if(myTransform)
		{
			myTransform.localScale = _localScale;
		}
	}
}
