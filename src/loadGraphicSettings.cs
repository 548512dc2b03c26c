/*
 * On first launch it stores additionalEffects as 0 when the trimmed GPU name is in
 * slowAndroidGpus, and 1 otherwise. setVsync applies a saved vsync value and limits queued frames
 * to one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class loadGraphicSettings : MonoBehaviour {
	
  public List<String> slowAndroidGpus;

  void Awake () {
    if (!PlayerPrefs.HasKey("additionalEffects")) {
      PlayerPrefs.SetInt("additionalEffects", isDeviceFast() ? 1 : 0);
    }
  }

  public void setVsync () {
    if (PlayerPrefs.HasKey("vsync")) {
      QualitySettings.vSyncCount = PlayerPrefs.GetInt("vsync");
      QualitySettings.maxQueuedFrames = 1;
    }
  }

  bool isDeviceFast() {
    if (slowAndroidGpus.Contains(SystemInfo.graphicsDeviceName.Trim())) {
      return false;
    }
    return true;
  }
}
