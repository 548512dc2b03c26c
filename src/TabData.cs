/*
 * Runs a group of panel position tweens as one: toggle plays them all in alternating directions,
 * reset rewinds them and deactivates the object, and isPlaying reports whether any is still
 * enabled.
 */
using UnityEngine;

[AddComponentMenu("Avoid/Menu/Tab Data")]
public class TabData : MonoBehaviour 
{
	public TweenPosition[] movingPanels;

	public Vector3 cameraPosition;
	public Vector3 cameraRotation;

	private bool forward=true;

	public bool isPlaying
	{
		get
		{
			bool toRet=false;
			
			foreach (TweenPosition panel in movingPanels)
			{
				if (panel.enabled)
					toRet=true;
			}
			
			return toRet;
		}
	}

	public void reset()
	{
		forward=true;
		foreach (TweenPosition panel in movingPanels)
		{
			// The panel's current position becomes the tween's end point before the panel snaps
			// back to its start.
			panel.to=panel.gameObject.transform.localPosition;
			panel.gameObject.transform.localPosition = panel.from;
		}
		NGUITools.SetActive(this.gameObject,false);
	}

	public void toggle()
	{
		foreach (TweenPosition panel in movingPanels) {
			panel.Play(forward);
		}
		forward=!forward;
	}
}
