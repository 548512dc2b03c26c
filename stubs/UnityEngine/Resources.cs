// Stand-in for the Unity engine: Resources, read from <AppContext.BaseDirectory>/Resources/<path>.<ext>
// (.txt .bytes .xml .json .csv -> TextAsset, .wav -> AudioClip, .png .jpg -> Texture2D)
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public sealed class Resources {
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance) {
			if (string.IsNullOrEmpty(path)) return null;
			string full = Path.Combine(Root, path.Replace('\\', '/'));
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

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object {
			Object[] all = LoadAll(path, typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance) {
			List<Object> list = new List<Object>();
			string dir = Path.Combine(Root, (path ?? "").Replace('\\', '/'));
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
				case ".png": case ".jpg": case ".jpeg": asset = Texture2D.FromImage(bytes); break;
				case ".txt": case ".bytes": case ".xml": case ".json": case ".csv": case ".html": case ".htm": case ".yaml":
					asset = new TextAsset(bytes); break;
				default: return null;
			}
			asset.name = Path.GetFileNameWithoutExtension(file);
			cache[file] = asset;
			return asset;
		}

		internal static IEnumerable<Object> CachedAssets() { return new List<Object>(cache.Values); }

		public static void UnloadAsset(Object assetToUnload) {
			if ((object)assetToUnload == null) return;
			foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(cache)) {
				if (ReferenceEquals(kv.Value, assetToUnload)) cache.Remove(kv.Key);
			}
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		// every live object of the type, inactive ones too
		public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.FindObjects(type, true).ToArray(); }

		internal static void Reset() { cache.Clear(); }
	}
}
