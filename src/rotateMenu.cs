/*
 * Turns this object about its y axis by a set number of degrees, at speed degrees per second. The
 * last frame is trimmed so the turn stops exactly on target.
 */
using UnityEngine;

public class rotateMenu : MonoBehaviour {

	public float degrees =50f;
	public float speed =1f;
	private int direction;
	private Vector3 rotation;
	private float amount;
	
	// Use this for initialization
	void Start () {
		rotation = new Vector3 (0, 0, 0);
	}
	
	private void rotateLeft(){
		if(direction ==1){
			amount = degrees+amount;
		}else{
			direction =1;
			// Reversing mid-turn turns back only the part already done: with 20 of 50 degrees
			// left, 30 remain the other way.
			amount = degrees - amount;
		}
		
	}
	
	private void rotateRight(){
		if(direction ==-1){
			amount = degrees+amount;
		}else{
			direction =-1;
			amount = degrees - amount;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if (amount != 0) {
			rotation.y = Time.deltaTime * speed * direction;
			
			transform.Rotate (rotation);
			amount -= Mathf.Abs (rotation.y);
			if(amount<0){
				rotation.y = amount*direction;
				
				transform.Rotate (rotation);
				amount =0;
			}
		}
		

	
	}
}
