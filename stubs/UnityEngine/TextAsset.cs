// Stand-in for the Unity engine: TextAsset
using System.Text;

namespace UnityEngine {
	public class TextAsset : Object {
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
		internal TextAsset(byte[] bytes) : this(Encoding.UTF8.GetString(bytes)) { }
		public override string ToString() { return text; }
	}
}
