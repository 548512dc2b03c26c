/*
 * Turns the command line into a run: each option sets a HostOptions field, and the first bare
 * argument names the scene and the second a script file. The scene must be one of sceneList before
 * a Host is made and started on it. The script's lines are then run, or with no script the host
 * just waits. Stop always follows. Usage problems and a failed start return 2, and success returns
 * 0.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start of the program: reads the arguments, starts the host on the named scene and runs the
/// script (or a set time when there is none).
/// </summary>
public partial class Host {

	public static int Main(string[] args) {
		string scene = null, script = null;
		HostOptions o = new HostOptions();
		float time = -1;
		for (int i = 0; i < args.Length; i++) {
			switch (args[i]) {
			// Value options read args[++i], so the loop skips the value they consume.
			case "--platform": o.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i], true); break;
			case "--no-steam": o.steam = false; break;
			case "--data": o.dataDir = args[++i]; break;
			case "--difficulty": o.difficulty = args[++i]; break;
			case "--build": o.build = args[++i]; break;
			case "--level": o.level = int.Parse(args[++i]); break;
			// InvariantCulture makes "2.5" parse the same under any locale.
			case "--time": time = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture); break;
			default:
				if (args[i].StartsWith("--")) {
					return Usage("unknown option " + args[i]);
				}
				if (scene == null) {
					scene = args[i];
				} else if (script == null) {
					script = args[i];
				} else {
					return Usage("too many arguments");
				}
				break;
			}
		}
		if (scene == null) {
			return Usage("no scene");
		}
		if (Array.IndexOf(sceneList, scene) < 0) {
			return Usage("unknown scene " + scene);
		}

		Host host = new Host(o);
		try {
			if (!host.Start(scene)) {
				Console.Error.WriteLine("theme " + o.theme + " is not bought: buy it or try it from the menu");
				return 2;
			}
			if (script != null) {
				// The default -1, or any value of zero or less, leaves the host's own timeLimit.
				if (time > 0) {
					host.timeLimit = time;
				}
				host.RunScript(File.ReadAllLines(script));
			} else {
				// With no script, "--time 3" sends "wait 3", and no time sends "wait 10".
				host.Exec("wait " + (time > 0 ? time : 10f).ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		} finally {
			// Runs even when Start or the script throws, so the host is stopped on every path
			// after it is made.
			host.Stop();
		}
		return 0;
	}

	static int Usage(string error) {
		Console.Error.WriteLine(error);
		Console.Error.WriteLine("usage: SCENE [SCRIPT] [--platform NAME] [--no-steam] [--data DIR] [--difficulty NAME] [--level N] [--build NAME] [--time SECONDS]");
		Console.Error.WriteLine("scenes: " + string.Join(", ", sceneList));
		return 2;
	}
}
