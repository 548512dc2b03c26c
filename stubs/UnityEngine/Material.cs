// Stand-in for the Unity engine: Material (stores the floats, colours, textures and keywords set on it)
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly HashSet<string> keywords = new HashSet<string>();

		public Shader shader;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			Copy(source.floats, floats); Copy(source.colors, colors); Copy(source.textures, textures);
			keywords.UnionWith(source.keywords);
		}
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0f; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void EnableKeyword(string keyword) { keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { keywords.Remove(keyword); }

		static void Copy<T>(Dictionary<string, T> from, Dictionary<string, T> to) {
			foreach (KeyValuePair<string, T> kv in from) to[kv.Key] = kv.Value;
		}
	}
}
