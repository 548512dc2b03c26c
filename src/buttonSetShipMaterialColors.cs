/*
 * Start and Update have empty bodies, so the component runs no code.
 */
using UnityEngine;

public class buttonSetShipMaterialColors : MonoBehaviour {
  void Start () {
	}
	
	void Update () {
	}
}
