/*
 * Forwards trigger contacts from an extension piece to the MovingPlatform on its parent, skipping
 * contact with the parent itself, so the whole platform reacts to hits on any piece.
 */
using UnityEngine;

public class MovingPlatformExtension : MonoBehaviour
{
    private Transform parentTransform;
    private MovingPlatform parentScript;

    void Awake()
    {
        this.parentTransform = this.gameObject.transform.parent;
        this.parentScript = this.parentTransform.gameObject.GetComponent<MovingPlatform>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform != this.parentTransform)
        {
            this.parentScript.OnTriggerEnter(other);
        }
    }
}
