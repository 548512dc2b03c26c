/*
 * Mirrors the persisted toggle's value into CrossLevelVariables.additionalEffects whenever the
 * base class applies a value.
 */
using UnityEngine;

public class AdditionalEffectsToggle : PlayerPrefsToggleLink {

	protected override void doStuff ()
	{
		base.doStuff ();
		CrossLevelVariables.instance.additionalEffects = myToggle.value;
	}
}
