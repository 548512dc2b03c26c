using UnityEngine;
using System.Collections;

public class FadeInToroide : MonoBehaviour {

	public float disappearDistance = 20f;	//Z value where player should see it
	public float appearDistance = 10f;	//Z value where player should see it
	public float freq = 0.02f;

	private Transform myTransform;
	private Transform playerTransform;
	private Material affectedMaterial;

	private float a;//alpha
	private float range;
	private float dist;
	
	// Use this for initialization
	void Awake () {
		// 10 with the defaults (20 - 10).
		range = disappearDistance - appearDistance;
		myTransform = this.gameObject.transform;
		// Reading .material gives this object its own copy, so each one fades on its own.
		affectedMaterial = renderer.material;
	}
	
	void OnEnable() {
		if (MovePlayer.TheInstance != null) {
			playerTransform = MovePlayer.TheInstance.transform;	//can't do this in awake() since player might not be created yet
			StartCoroutine(doFade());
		}	
	}
	
	IEnumerator doFade() {
		affectedMaterial.SetFloat("_Alpha", 0f);
		yield return new WaitForSeconds(freq);
        // Distance ahead of the player in world z; the loop ends once it is no longer above
        // appearDistance.
        dist = myTransform.position.z - playerTransform.position.z;	//this is why I keep playerTransform as a separate var
		while (dist > appearDistance) {
			if (dist < disappearDistance) {
				// Alpha rises as the distance drops, for example dist 15 gives 1 - (15 - 10) / 10
				// = 0.5.
				a = 1f - (dist - appearDistance)/range;
				affectedMaterial.SetFloat("_Alpha", a);
			}
			yield return new WaitForSeconds(freq);
			dist = myTransform.position.z - playerTransform.position.z;
		}
        //make sure it gets set at 1 at the end since last update could have been just short of it
        affectedMaterial.SetFloat("_Alpha", 1.0f);
	}
}
