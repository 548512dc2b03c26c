/*
 * Animates three shader values on one material: every freq seconds it writes the current values,
 * then advances each by its speed times freq times the player's time factor, wrapped into 0 to 1.
 * The loop runs for the life of the component.
 */
using UnityEngine;
using System.Collections;

public class lasersRotation : MonoBehaviour
{
    public Material affectedMaterial;

    private float rotation1;
    private float rotation2;
    private float rotation3;

    public float freq = 0.02f;

    public float speed1 = 1.0f;
    public float speed2 = -1.0f;
    public float speed3 = 2.0f;

	void Start()
    {
        this.rotation1 = 0;
        this.rotation2 = 0;
        this.rotation3 = 0;
        StartCoroutine(this.doRotate());
	}
	
	IEnumerator doRotate()
    {
        while (true)
        {
            // Values are written before advancing, so the first write is all zeros.
            this.affectedMaterial.SetFloat("_R1", this.rotation1);
            this.affectedMaterial.SetFloat("_R2", this.rotation2);
            this.affectedMaterial.SetFloat("_R3", this.rotation3);
            // Repeat wraps negatives too, so 0.01 plus -0.02 becomes 0.99; at speed 1 and freq
            // 0.02 one full cycle takes 50 steps, about one second.
            this.rotation1 = Mathf.Repeat(this.rotation1 + this.speed1 * this.freq * MovePlayer.TheInstance.TimeManipulation, 1.0f);
            this.rotation2 = Mathf.Repeat(this.rotation2 + this.speed2 * this.freq * MovePlayer.TheInstance.TimeManipulation, 1.0f);
            this.rotation3 = Mathf.Repeat(this.rotation3 + this.speed3 * this.freq * MovePlayer.TheInstance.TimeManipulation, 1.0f);

			yield return new WaitForSeconds(this.freq);
		}
	}
}
