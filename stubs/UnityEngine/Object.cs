// Stand-in for the Unity engine: Object (destroyed objects compare equal to null)
using System;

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
		/// <summary>
		/// Casts to GameObject, so passing a component or any other Object throws
		/// InvalidCastException here, whereas Unity clones it.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object { return (T)(Object)Cloner.Instantiate((GameObject)(Object)original); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjects(type).ToArray(); }
	}
}
