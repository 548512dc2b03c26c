/*
 * Runs a two-value dissolve on one material: animate seeds both shader floats near 1 and starts a
 * coroutine that lowers them by step, scaled by the player's time factor, every rate seconds until
 * neither is above zero. The _active flag blocks a second start while a run is still going.
 */
using UnityEngine;
using System.Collections;

public class AnimateFillHoles : MonoBehaviour {

    public Material holeFilledMaterial;

    public float offset1 = -0.2f;
    public float offset2 = 0.0f;

    public float step = 0.04f;

    public float rate = 0.02f;

    public string disintegrateProperty1 = "_Perc1";
    public string disintegrateProperty2 = "_Perc2";
    
    private float currValue1;
    private float currValue2;
    private bool _active;

	// Use this for initialization
	void Start () {
        this._active = false;
	}

    public void animate()
    {
        if (!this._active)
        {
            this._active = true;
            // Offsets are crossed: with offset1 -0.2 and offset2 0, value1 starts at 1.0 and
            // value2 at 1.2, so the second property lags behind the first.
            this.currValue1 = 1.0f - this.offset2;
            this.currValue2 = 1.0f - this.offset1;

            this.holeFilledMaterial.SetFloat(this.disintegrateProperty1, this.currValue1);
            this.holeFilledMaterial.SetFloat(this.disintegrateProperty2, this.currValue2);

            StartCoroutine(this.doAnimate());
        }
    }
    
    IEnumerator doAnimate()
    {
        // The loop runs while either value is above zero; at step 0.04 and time factor 1, value2
        // needs 30 ticks from 1.2, leaving value1 at about -0.2.
        while (this.currValue1 > 0.0f || this.currValue2 > 0.0f)
        {
            this.currValue1 -= this.step * MovePlayer.TheInstance.TimeManipulation;
            this.currValue2 -= this.step * MovePlayer.TheInstance.TimeManipulation;

            this.holeFilledMaterial.SetFloat(this.disintegrateProperty1, this.currValue1);
            this.holeFilledMaterial.SetFloat(this.disintegrateProperty2, this.currValue2);

            yield return new WaitForSeconds(this.rate);
        }
        this._active = false;
    }
}
