using UnityEngine;

/// <summary>
/// Removes or pools this object once the player has moved more than destroyDistance past it along
/// local z, checking every 2 seconds while enabled.
/// </summary>
public class DisappearWhenFar : MonoBehaviour {

    public float destroyDistance = 4f;  
    public bool poolAfterComplete = false;
	
	Transform myTransform;
	Transform playerTransform;	//keep separate because the default .transform returns a Component
	
	// Use this for initialization
	void Awake () {
		myTransform = this.gameObject.transform;
	}

    void Start() {
		playerTransform = MovePlayer.TheInstance.transform;
    }

    void CheckTooFar() {
        // Nothing is removed after death or level end, so the scene stays intact behind the
        // player.
        if (playerTransform != null && !MovePlayer.TheInstance.isDead && !MovePlayer.TheInstance.levelEnded) {
            //use local position so things in tiles work properly
	        if ((playerTransform.localPosition.z - myTransform.localPosition.z) > destroyDistance) {
                if (poolAfterComplete) {
                    // Stops the repeating check before pooling; OnEnable starts a new one when the
                    // object is reused.
                    CancelInvoke();
                    ObjectPool.instance.PoolObject(this.gameObject);
                } else {
		            DestroyObject(this.gameObject);
                }
	        }
		}
    }

    void OnEnable() {
        //checks less frequently so player doesn't notice that objects disappeared because they were too far away
        InvokeRepeating("CheckTooFar", 2f, 2f);
    }

	//call function that does a check to see if it should be removed
	public void removeIfBeforeRow(int row) {
        // The cast truncates toward zero, so a z of 4.9 counts as row 4.
        if ((int)myTransform.localPosition.z < row) {
            remove();
        }
	}

    //so other things can call this
    public void remove() {      
        if (poolAfterComplete) {
            CancelInvoke();
            ObjectPool.instance.PoolObject(this.gameObject);
        } else {
		    DestroyObject(this.gameObject);
        }
    }
}
