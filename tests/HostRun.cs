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
	StringWriter output = new StringWriter();
	TextWriter oldOut;

	public HostRun(string scene, Action<HostOptions> set = null, string data = null) {
		dataDir = data ?? Path.Combine(Path.GetTempPath(), "hostrun-" + Guid.NewGuid().ToString("N"));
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

	public string Output {
		get { return output.ToString(); }
	}

	public void Dispose() {
		host.Stop();
		Console.SetOut(oldOut);
	}
}
