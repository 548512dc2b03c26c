/*
 * Each frame, the renderer is shown when the object is at most 8 units ahead of the player on z,
 * or behind the player, and hidden beyond 8; a distance of 10 hides it.
 */
using UnityEngine;

public class ScaleMattonella : MonoBehaviour
{
	private Transform myTransform;
	private Transform playerTransform;
	private Renderer myRenderer;
	
	private float _dist;
	private float fullDist = 2f;
	private float emptyDist = 8f;
	
	void Awake () {
		myTransform = gameObject.transform;
		myRenderer = gameObject.renderer;
	}
	
	void Start(){
		playerTransform = MovePlayer.TheInstance.transform;
	}
	
	void Update(){
		_dist = myTransform.position.z - playerTransform.position.z;
		
		if (_dist < fullDist) {
			myRenderer.enabled = true;
		}
		else if (_dist > emptyDist) {
			myRenderer.enabled = false;
		}
		else {
			myRenderer.enabled = true;
		}	
	}
	
}
