// Stand-in for the Unity engine: Shader (a name only)
namespace UnityEngine {
	public sealed class Shader : Object {
		public Shader(string name) { this.name = name; }

		public static Shader Find(string name) { return new Shader(name); }
	}
}
