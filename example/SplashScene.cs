/*
 * Builds the splash scene: the objects every scene holds, a camera, and one "Splash" object whose
 * GUITexture, AudioSource, frame-video player, graphic-settings loader and SplashScreen share it.
 * The SplashScreen is given two logo images, one logo sound and scene index 1 to load.
 */
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The first scene: the logo video frames, then the logo images fading in and out, then the menu.
/// </summary>
public static class SplashScene {

	public static void Build(Host host) {
		// Made before the rest, since the other objects read the persistent ones as they wake.
		Persistent(host);

		GameObject cam = Obj("Main Camera");
		Add<Camera>(cam);

		GameObject splash = Obj("Splash");
		GUITexture gt = Add<GUITexture>(splash);
		gt.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		Audio(splash);

		PlayVideo video = Add<PlayVideo>(splash);
		video.baseFileName = "Splash/Frames/intro";
		video.frameRate = 24;
		video.numOfFrames = 24;
		video.width = 1024;
		video.height = 768;
		video.sound = Clip("Splash/introSound");

		Add<loadGraphicSettings>(splash).slowAndroidGpus = new List<string> { "Adreno (TM) 200", "PowerVR SGX 530" };

		SplashScreen s = Add<SplashScreen>(splash);
		s.DelayTime = 2f;
		s.StartDelayTime = 0f;
		s.levelToLoad = 1;
		s.transitionTime = 0.5f;
		s.imageResources = new List<string> { "Splash/logo", "Splash/engineLogo" };
		s.sounds = new List<AudioClip> { Clip("Splash/logoSound") };
	}
}
