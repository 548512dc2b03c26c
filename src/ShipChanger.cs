/*
 * Restores the last chosen ship from PlayerPrefs on Awake, using the default when none is saved,
 * and records each new selection there.
 */
using UnityEngine;

public class ShipChanger : MonoBehaviour {

	public string defaultShipName = "PowerShip";

	public void OnSelectionChange (string shipName) {
		CrossLevelVariables.instance.shipName = shipName;
		PlayerPrefs.SetString("lastShip", shipName);
	}

	public void Awake () {
		string savedShipName = PlayerPrefs.GetString("lastShip");
		if (string.IsNullOrEmpty(savedShipName)){
			savedShipName = defaultShipName;
		}
		CrossLevelVariables.instance.shipName = savedShipName;
	}
}
