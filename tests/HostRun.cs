using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host on a scene with a fresh data folder and runs script lines, keeping what the
/// game printed.
/// </summary>
public class HostRun : IDisposable {

	public Host host;
	public string dataDir;
	bool ownData;
	StringWriter output = new StringWriter();
	TextWriter oldOut;

	public HostRun(string scene, Action<HostOptions> set = null, string data = null) {
		ownData = data == null;
		dataDir = data ?? NewDataDir();
		HostOptions o = new HostOptions();
		o.dataDir = dataDir;
		if (set != null) {
			set(o);
		}
		oldOut = Console.Out;
		Console.SetOut(output);
		host = new Host(o);
		host.Start(scene);
	}

	/// <summary>
	/// Runs the lines and answers all that was printed so far.
	/// </summary>
	public string Run(params string[] lines) {
		host.RunScript(lines);
		return output.ToString();
	}

	/// <summary>
	/// Runs the lines and answers only what they printed.
	/// </summary>
	public string RunNew(params string[] lines) {
		int before = output.ToString().Length;
		return Run(lines).Substring(before);
	}

	public static string NewDataDir() {
		return Path.Combine(Path.GetTempPath(), "hostrun-" + Guid.NewGuid().ToString("N"));
	}

	// The text of a label under a widget, shown or not.
	public static string Text(string obj, string child) {
		return Host.Find(obj, false).transform.Find(child).GetComponent<UILabel>().text;
	}

	public string Output {
		get { return output.ToString(); }
	}

	public void Dispose() {
		host.Stop();
		Console.SetOut(oldOut);
		if (ownData) {
			Directory.Delete(dataDir, true);
		}
	}
}
