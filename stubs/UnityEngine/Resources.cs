// Stand-in for the Unity engine: Resources, read from <AppContext.BaseDirectory>/Resources/<path>.<ext>
// (.txt -> TextAsset, .wav -> AudioClip, .png -> Texture2D)
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public sealed class Resources {
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) {
			if (string.IsNullOrEmpty(path)) return null;
			string full = Path.Combine(Root, path);
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir, stem + ".*");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files) {
				if (!string.Equals(Path.GetFileNameWithoutExtension(file), stem, StringComparison.OrdinalIgnoreCase)) continue;
				Object asset = LoadFile(file);
				if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance) {
			List<Object> list = new List<Object>();
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return list.ToArray();
			string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files) {
				Object asset = LoadFile(file);
				if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) list.Add(asset);
			}
			return list.ToArray();
		}

		static Object LoadFile(string file) {
			Object asset;
			if (cache.TryGetValue(file, out asset) && !asset.destroyed) return asset;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			byte[] bytes = File.ReadAllBytes(file);
			switch (ext) {
				case ".wav": asset = AudioClip.FromWav(bytes); break;
				case ".png": asset = Texture2D.FromPng(bytes); break;
				case ".txt": asset = new TextAsset(bytes); break;
				default: return null;
			}
			asset.name = Path.GetFileNameWithoutExtension(file);
			cache[file] = asset;
			return asset;
		}

		public static void UnloadAsset(Object assetToUnload) {
			foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(cache)) {
				if (ReferenceEquals(kv.Value, assetToUnload)) cache.Remove(kv.Key);
			}
		}

		internal static void Reset() { cache.Clear(); }
	}
}
