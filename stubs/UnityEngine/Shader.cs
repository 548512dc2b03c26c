// Stand-in for the Unity engine: Shader (a name only)
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Shader : Object {

		public static int globalMaximumLOD = 1000;

		public Shader(string name) { this.name = name; }

		public static Shader Find(string name) { return new Shader(name); }
	}
}
