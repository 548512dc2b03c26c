using UnityEngine;

public class GarbageCollectManager : MonoBehaviour {

    public int frameFreq = 30;

	// Update is called once per frame
	void Update () {
        // A full collection runs every frameFreq frames, for example every 30 frames.
        if (Time.frameCount % frameFreq == 0) {
            System.GC.Collect();
        }
	}
}
