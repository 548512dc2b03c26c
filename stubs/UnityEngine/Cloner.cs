// Stand-in for the Unity engine: Instantiate (deep copy of a hierarchy, references inside it remapped)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	// engine bookkeeping that a copy does not take over
	[AttributeUsage(AttributeTargets.Field)]
	internal sealed class NoCopyAttribute : Attribute { }

	internal static class Cloner {
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// the game instantiates prefabs (GameObjects) only
		internal static GameObject Instantiate(GameObject source) {
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone;
			Engine.hold++;
			try {
				clone = CreateTree(source, null, map, pairs);
				foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
				Transform t = clone.m_Transform;
				t.m_LocalPosition = source.m_Transform.position;
				t.m_LocalRotation = source.m_Transform.rotation;
				t.m_LocalScale = source.m_Transform.m_LocalScale;
				clone.name = source.name + "(Clone)";
			} finally {
				Engine.hold--;
			}
			if (Engine.hold == 0) Engine.ActivateTree(clone);
			return clone;
		}

		static GameObject CreateTree(GameObject src, GameObject parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs) {
			GameObject go = new GameObject(src.name);
			go.layer = src.layer;
			go.tag = src.tag;
			go.m_Active = src.m_Active;
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			pairs.Add(new KeyValuePair<Component, Component>(src.m_Transform, go.m_Transform));
			if ((object)parent != null) {
				go.m_Transform.m_Parent = parent.m_Transform;
				parent.m_Transform.children.Add(go.m_Transform);
			}
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)CreateInstance(c.GetType());
				nc.m_GameObject = go;
				go.components.Add(nc);
				Engine.RegisterComponent(nc);
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform child in src.m_Transform.children) {
				if (!child.destroyed) CreateTree(child.gameObject, go, map, pairs);
			}
			return go;
		}

		static object CreateInstance(Type t) {
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		static FieldInfo[] Fields(Type type) {
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				// Every instance field is copied, private ones without [SerializeField] included,
				// unlike Unity's Instantiate, which copies only serialized fields and leaves the
				// rest at their initial values.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NoCopyAttribute), false)) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					list.Add(f);
				}
			}
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map) {
			foreach (FieldInfo f in Fields(src.GetType())) {
				object v = f.GetValue(src);
				bool copied;
				object nv = CopyValue(v, map, out copied);
				if (copied) f.SetValue(dst, nv);
			}
		}

		static bool IsPlain(Type t) {
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)
				|| (t.IsValueType && (t.Namespace == "UnityEngine" || t.Namespace == "System"));
		}

		// copied: false when the value is of a kind Unity does not serialize (the copy keeps its own)
		static object CopyValue(object v, Dictionary<object, object> map, out bool copied) {
			copied = true;
			if (v == null) return null;
			Type t = v.GetType();
			if (IsPlain(t)) return v;
			if (v is Object) {
				object mapped;
				return map.TryGetValue(v, out mapped) ? mapped : v;
			}
			if (t.IsValueType) {
				object box = v;
				foreach (FieldInfo f in Fields(t)) {
					bool c;
					object nv = CopyValue(f.GetValue(box), map, out c);
					if (c) f.SetValue(box, nv);
				}
				return box;
			}
			object done;
			// An object reached through several fields is copied once and stays shared in the
			// clone, unlike Unity's serializer, which gives each reference to a plain serializable
			// class its own copy.
			if (map.TryGetValue(v, out done)) return done;
			if (t.IsArray) {
				Array src = (Array)v;
				Type et = t.GetElementType();
				if (IsPlain(et)) return src.Clone();
				Array dst = Array.CreateInstance(et, src.Length);
				map[v] = dst;
				for (int i = 0; i < src.Length; i++) {
					bool c;
					object nv = CopyValue(src.GetValue(i), map, out c);
					if (c) dst.SetValue(nv, i);
				}
				return dst;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList src = (IList)v;
				IList dst = (IList)Activator.CreateInstance(t);
				map[v] = dst;
				foreach (object item in src) {
					bool c;
					object nv = CopyValue(item, map, out c);
					dst.Add(c ? nv : null);
				}
				return dst;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !(v is Delegate)
					&& (t.Namespace == null || !t.Namespace.StartsWith("System"))) {
				object copy = CreateInstance(t);
				map[v] = copy;
				CopyFields(v, copy, map);
				return copy;
			}
			copied = false;
			return null;
		}
	}
}
