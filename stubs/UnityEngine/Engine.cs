// Stand-in for the Unity engine: the runtime behind the object model (registries, lifecycle, messages, destroy, frame)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Engine {
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<AudioSource> audioSources = new List<AudioSource>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		// > 0 while a scene is built or a hierarchy is cloned: Awake / OnEnable wait
		internal static int hold;
		internal static string pendingScene;

		struct DestroyEntry { public Object obj; public double time; }
		static readonly List<DestroyEntry> destroyQueue = new List<DestroyEntry>();

		// ---- registries

		internal static void RegisterGameObject(GameObject go) { gameObjects.Add(go); }

		internal static void RegisterComponent(Component c) {
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (c is Collider) colliders.Add((Collider)c);
			if (c is AudioSource) audioSources.Add((AudioSource)c);
			if (c is Camera) cameras.Add((Camera)c);
		}

		internal static IEnumerable<GameObject> LiveGameObjects() {
			for (int i = 0; i < gameObjects.Count; i++) if (!gameObjects[i].destroyed) yield return gameObjects[i];
		}

		internal static List<GameObject> Roots() {
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in gameObjects) if (!go.destroyed && (object)go.m_Transform.m_Parent == null) roots.Add(go);
			return roots;
		}

		internal static List<Object> FindObjects(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in LiveGameObjects()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		static void Compact() {
			gameObjects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(o => o.destroyed);
			colliders.RemoveAll(o => o.destroyed);
			audioSources.RemoveAll(o => o.destroyed);
			cameras.RemoveAll(o => o.destroyed);
		}

		// ---- components and activation

		internal static Component AddComponent(GameObject go, Type type) {
			if (go.destroyed) return null;
			if (type == typeof(Transform)) return go.transform;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if ((object)go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.components.Add(c);
			RegisterComponent(c);
			if (hold == 0 && go.activeInHierarchy) ActivateComponent(c);
			return c;
		}

		static void ActivateComponent(Component c) {
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (!c.awoken) {
				c.awoken = true;
				if ((object)mb != null) Call(mb, "Awake");
			}
			if (c.destroyed || !c.m_GameObject.activeInHierarchy) return;
			if (c.lifecycleEnabled && !c.enableCalled) {
				c.enableCalled = true;
				if ((object)mb != null) Call(mb, "OnEnable");
				else c.EngineEnable();
			}
		}

		static void DisableComponent(Component c) {
			if (!c.enableCalled) return;
			c.enableCalled = false;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null) Call(mb, "OnDisable");
			else c.EngineDisable();
		}

		internal static void ActivateTree(GameObject go) {
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				if (go.destroyed || !go.activeInHierarchy) return;
				ActivateComponent(c);
			}
			foreach (Transform child in go.m_Transform.children.ToArray()) ActivateTree(child.gameObject);
		}

		static void DeactivateTree(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				DisableComponent(c);
				if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
			}
			foreach (Transform child in go.m_Transform.children.ToArray()) DeactivateTree(child.gameObject);
		}

		// after SetActive or a parent change
		internal static void RefreshActivation(GameObject go) {
			if (go.destroyed) return;
			if (!go.activeInHierarchy) DeactivateTree(go);
			else if (hold == 0) ActivateTree(go);
		}

		internal static void EnabledChanged(Component c) {
			if (c.destroyed || (object)c.m_GameObject == null || !c.awoken || !c.m_GameObject.activeInHierarchy) return;
			if (c.lifecycleEnabled) ActivateComponent(c);
			else DisableComponent(c);
		}

		internal static void EndBuild() {
			if (hold > 0) hold--;
			if (hold > 0) return;
			foreach (GameObject root in Roots()) ActivateTree(root);
			// what Awake destroyed (e.g. a second singleton) is gone before the first frame
			ProcessDestroyQueue();
		}

		// ---- destroy

		internal static void QueueDestroy(Object obj, float t) {
			if (obj.destroyed) return;
			destroyQueue.Add(new DestroyEntry { obj = obj, time = Time.s_Time + Math.Max(0f, t) });
		}

		static void ProcessDestroyQueue() {
			for (int i = 0; i < destroyQueue.Count; i++) {
				if (destroyQueue[i].time <= Time.s_Time + 1e-9) {
					Object o = destroyQueue[i].obj;
					destroyQueue.RemoveAt(i--);
					DestroyNow(o);
				}
			}
		}

		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			if (obj is GameObject) {
				GameObject go = (GameObject)obj;
				DeactivateTree(go);
				CallOnDestroy(go);
				Transform p = go.m_Transform.m_Parent;
				if ((object)p != null) p.children.Remove(go.m_Transform);
				MarkDestroyed(go);
			} else if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
			} else if (obj is Component) {
				Component c = (Component)obj;
				DisableComponent(c);
				if (c is MonoBehaviour) {
					Coroutines.StopAll((MonoBehaviour)c);
					if (c.awoken) Call((MonoBehaviour)c, "OnDestroy");
				}
				if ((object)c.m_GameObject != null) c.m_GameObject.components.Remove(c);
				c.destroyed = true;
			} else {
				obj.destroyed = true;
			}
		}

		static void CallOnDestroy(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour && c.awoken && !c.destroyed) Call((MonoBehaviour)c, "OnDestroy");
			}
			foreach (Transform child in go.m_Transform.children.ToArray()) CallOnDestroy(child.gameObject);
		}

		static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
				if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
			}
			foreach (Transform child in go.m_Transform.children) MarkDestroyed(child.gameObject);
		}

		// ---- methods by name

		static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> methodCache = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();

		static List<MethodInfo> Methods(Type type, string name) {
			Dictionary<string, List<MethodInfo>> byName;
			if (!methodCache.TryGetValue(type, out byName)) {
				byName = new Dictionary<string, List<MethodInfo>>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
						List<MethodInfo> list;
						if (!byName.TryGetValue(m.Name, out list)) byName[m.Name] = list = new List<MethodInfo>();
						list.Add(m);
					}
				}
				methodCache[type] = byName;
			}
			List<MethodInfo> found;
			return byName.TryGetValue(name, out found) ? found : null;
		}

		// a method taking the value (when given) or nothing; the most derived one first
		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue) {
			List<MethodInfo> list = Methods(type, name);
			if (list == null) return null;
			if (hasValue) {
				foreach (MethodInfo m in list) {
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
				}
			}
			foreach (MethodInfo m in list) if (m.GetParameters().Length == 0) return m;
			if (!hasValue) foreach (MethodInfo m in list) if (m.GetParameters()[0].HasDefaultValue) return m;
			return null;
		}

		internal static bool Invoke(MonoBehaviour target, MethodInfo m, object value) {
			object result;
			try {
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { value == null && ps[0].HasDefaultValue ? ps[0].DefaultValue : value };
				result = m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
				return true;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && !target.destroyed) Coroutines.Start(target, routine, null);
			return true;
		}

		// lifecycle call without argument; false when the script has no such method
		internal static bool Call(MonoBehaviour target, string name) {
			MethodInfo m = FindMethod(target.GetType(), name, null, false);
			if (m == null) return false;
			return Invoke(target, m, null);
		}

		internal static bool Call(MonoBehaviour target, string name, object value) {
			MethodInfo m = FindMethod(target.GetType(), name, value, true);
			if (m == null) return false;
			return Invoke(target, m, value);
		}

		static bool SendTo(GameObject go, string name, object value, bool hasValue) {
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name, value, hasValue);
				if (m == null) continue;
				received = true;
				Invoke(mb, m, value);
			}
			return received;
		}

		// messages reach active objects only, enabled or disabled scripts alike
		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options) {
			bool received = !go.destroyed && go.activeInHierarchy && SendTo(go, name, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void BroadcastMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options) {
			bool received = Broadcast(go, name, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		static bool Broadcast(GameObject go, string name, object value, bool hasValue) {
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool received = SendTo(go, name, value, hasValue);
			foreach (Transform child in go.m_Transform.children.ToArray()) received |= Broadcast(child.gameObject, name, value, hasValue);
			return received;
		}

		// sent to every live script (OnApplicationQuit, OnApplicationPause)
		internal static void SendToAll(string name, object value, bool hasValue) {
			foreach (MonoBehaviour mb in behaviours.ToArray()) {
				if (mb.destroyed || !mb.m_GameObject.activeInHierarchy) continue;
				if (hasValue) Call(mb, name, value); else Call(mb, name);
			}
		}

		// ---- the frame

		static Action Bind(MonoBehaviour mb, string name) {
			MethodInfo m = FindMethod(mb.GetType(), name, null, false);
			if (m == null || m.GetParameters().Length != 0) return null;
			if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
			return () => Invoke(mb, m, null);
		}

		static void RunStarts() {
			for (int i = 0; i < behaviours.Count; i++) {
				MonoBehaviour mb = behaviours[i];
				if (mb.started || !mb.enableCalled || mb.destroyed) continue;
				mb.started = true;
				mb.updateCall = Bind(mb, "Update");
				mb.lateUpdateCall = Bind(mb, "LateUpdate");
				mb.fixedUpdateCall = Bind(mb, "FixedUpdate");
				Call(mb, "Start");
			}
		}

		static void RunPhase(int phase) {
			int n = behaviours.Count;
			for (int i = 0; i < n; i++) {
				MonoBehaviour mb = behaviours[i];
				if (!mb.started || !mb.enableCalled || mb.destroyed) continue;
				Action a = phase == 0 ? mb.fixedUpdateCall : phase == 1 ? mb.updateCall : mb.lateUpdateCall;
				if (a == null) continue;
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			}
		}

		internal static void Step() {
			Time.Advance(Simulation.frameStep);
			Input.BeginFrame();
			WWW.CompletePending();
			foreach (AudioSource a in audioSources.ToArray()) if (!a.destroyed) a.Advance(Time.unscaledDeltaTime);
			RunStarts();
			while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-7) {
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.inFixedTimeStep = true;
				try { RunPhase(0); } finally { Time.inFixedTimeStep = false; }
			}
			// Physics.Step is called once per frame, after the whole fixed-step loop, whereas
			// Unity runs its physics simulation after each fixed step.
			Physics.Step();
			RunStarts();
			RunPhase(1);
			Invokes.Process();
			Coroutines.Process();
			RunPhase(2);
			ProcessDestroyQueue();
			Compact();
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		internal static void LoadScene(string name) {
			foreach (GameObject root in Roots()) if (!root.dontDestroyOnLoad) DestroyNow(root);
			Compact();
			Application.loadedLevel = Simulation.sceneNames != null ? Array.IndexOf(Simulation.sceneNames, name) : -1;
			hold++;
			try {
				if (Simulation.buildScene != null) Simulation.buildScene(name);
			} finally {
				EndBuild();
			}
			if (Simulation.sceneLoaded != null) Simulation.sceneLoaded(name);
		}

		internal static void Reset() {
			PlayerPrefs.Flush();
			foreach (GameObject root in Roots()) DestroyNow(root);
			gameObjects.Clear();
			behaviours.Clear();
			colliders.Clear();
			audioSources.Clear();
			cameras.Clear();
			destroyQueue.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			hold = 0;
			pendingScene = null;
		}
	}
}
