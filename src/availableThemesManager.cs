/*
 * Publishes a list of theme names through a static instance, which the most recent Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class availableThemesManager : MonoBehaviour {
	public static availableThemesManager instance;
	public List<string> availableThemes;
	
	// Use this for initialization
	void Awake () {
		instance = this;
	}

}
