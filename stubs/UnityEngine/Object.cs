// Stand-in for the Unity engine: Object (destroyed objects compare equal to null)
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int nextId = 1;

		[NoCopy] internal bool destroyed;
		[NoCopy] int instanceId = nextId++;
		[NoCopy] string m_Name = "";


		public string name {
			get { return GetName(); }
			set { SetName(value); }
		}
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value ?? ""; }

		public int GetInstanceID() { return instanceId; }

		public static bool operator ==(Object x, Object y) {
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return exists != null; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Destroyed at the end of the current frame (or after t seconds of scaled time)
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if ((object)obj == null) return;
			Engine.QueueDestroy(obj, t);
		}
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) {
			if ((object)obj == null) return;
			Engine.DestroyNow(obj);
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, null); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjects(type, false).ToArray(); }
		public static T[] FindObjectsOfType<T>() where T : Object {
			List<Object> found = Engine.FindObjects(typeof(T), false);
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++) result[i] = (T)found[i];
			return result;
		}
	}
}
