/*
 * Spawns a pooled bullet at the cannon's position in a loop, with an optional sound, until
 * StopFiring; StartFiring restarts the loop rather than adding a second one.
 */
using UnityEngine;
using System.Collections;

public class FireCannon : MonoBehaviour {

    public GameObject bulletPrefab;
    public AudioClip fireSFX;

    public float fireDelay = 1.0f;

	private Transform myTransform;

    private GameObject bullet;
	
	void Awake()
	{
		this.myTransform = this.gameObject.transform;
	}
	
	public void StartFiring()
	{
		// Stopping first keeps a single firing loop alive.
		this.StopAllCoroutines();
		StartCoroutine(this.doFire());
	}
	
	public void StopFiring()
	{
		this.StopAllCoroutines();		
	}

	IEnumerator doFire()
	{
		while(true)
		{
			bullet = ObjectPool.instance.GetObjectForType(this.bulletPrefab.name,false);
            bullet.transform.position = this.myTransform.position;

            if (this.fireSFX != null)
            {
                SoundMixer.TheInstance.playClip(this.fireSFX);
            }

            // The wait shrinks as player speed rises: fireDelay 1 at player speed 8 waits 1
            // second, at 16 waits 0.5.
            yield return new WaitForSeconds(fireDelay * 8.0f / MovePlayer.TheInstance.Speed);
		}
	}
}
