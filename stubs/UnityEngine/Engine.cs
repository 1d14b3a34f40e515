// Stand-in for the Unity engine (not Unity's code): the host's side. The engine's player loop
// (Awake, Start, FixedUpdate with the physics step, Update, Invoke timers, coroutines,
// LateUpdate, OnGUI, destroying), prefabs and scenes, all driven by the host one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Timer {
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float rate;
		}

		internal static readonly List<GameObject> Scene = new List<GameObject>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<Timer> Invokes = new List<Timer>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static List<Component> sleeping;
		static bool inFrame;
		static string pendingLevel;
		static float fixedTime;

		/// <summary>Exceptions thrown by the game's scripts: logged and kept, as the engine goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>A GameObject kept out of the scene, to be filled and registered as a prefab.</summary>
		public static GameObject Prefab(string name) {
			return new GameObject(name, true);
		}

		public static void RegisterResource(string path, Object prefab) {
			resources[path] = prefab;
		}

		internal static Object Load(string path) {
			Object found;
			return resources.TryGetValue(path, out found) ? found : null;
		}

		/// <summary>Application.LoadLevel(name) fills the new scene with build.</summary>
		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
		public static void Frame(float dt = 0.02f) {
			inFrame = true;
			Time.frameCount++;
			// Real time here advances by the host's unscaled dt for each frame, not by the wall
			// clock as in Unity.
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.BeginFrame();
			runStarts();
			float frameDelta = Time.deltaTime;
			fixedTime += frameDelta;
			// Every owed fixed step is run, with no cap on catch-up steps like the one Unity sets
			// with Time.maximumDeltaTime.
			while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime - 1e-5f) {
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				runStarts();
			}
			Time.deltaTime = frameDelta;
			broadcast("Update");
			foreach (Timer t in Invokes.ToArray()) {
				while (Invokes.Contains(t) && t.owner && Time.time >= t.at) {
					if (t.rate > 0) {
						t.at += t.rate;
					} else {
						Invokes.Remove(t);
					}
					Send(t.owner, t.method);
				}
			}
			foreach (Coroutine c in Coroutines.ToArray()) {
				if (c.Ready && c.owner && c.owner.gameObject.active) {
					c.Step();
				}
			}
			Coroutines.RemoveAll(c => c.done || !c.owner || !c.owner.gameObject.active);
			Invokes.RemoveAll(t => !t.owner);
			broadcast("LateUpdate");
			// OnGUI is sent once per frame here, while Unity calls it several times per frame,
			// once for each GUI event such as layout and repaint.
			broadcast("OnGUI");
			foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource))) {
				source.Advance(dt);
			}
			foreach (KeyValuePair<Object, float> d in destroys.ToArray()) {
				if (d.Value <= Time.time) {
					destroys.Remove(d);
					destroyNow(d.Key);
				}
			}
			inFrame = false;
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		/// <summary>Runs frames of dt seconds until that many seconds have passed.</summary>
		public static void Run(float seconds, float dt = 0.02f) {
			for (float t = 0; t < seconds - 1e-4f; t += dt) {
				Frame(dt);
			}
		}

		/// <summary>The application going to the background (true) or coming back (false).</summary>
		public static void Pause(bool paused) {
			foreach (MonoBehaviour b in live()) {
				Send(b, "OnApplicationPause", paused);
			}
		}

		/// <summary>Clears the scene, prefabs, time, input and the stand-ins' state for a fresh run.</summary>
		public static void Reset(bool keepPlayerPrefs = false) {
			foreach (GameObject go in Scene.ToArray()) {
				markDestroyed(go);
			}
			Scene.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			destroys.Clear();
			resources.Clear();
			scenes.Clear();
			Errors.Clear();
			pendingLevel = null;
			sleeping = null;
			inFrame = false;
			fixedTime = 0;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Screen.Reset();
			Physics.Reset();
			GUI.Drawn.Clear();
			Social.LeaderboardUIShown = 0;
			iPhoneSettings.generation = iPhoneGeneration.Unknown;
			Random.Reset();
			CrystalUnityBasic.Reset();
			if (!keepPlayerPrefs) {
				PlayerPrefs.DeleteAll();
			}
		}

		internal static void LoadLevel(string name) {
			if (inFrame) {
				pendingLevel = name;
				return;
			}
			foreach (GameObject go in Scene.ToArray()) {
				if (!go.transform.root.gameObject.persistent) {
					destroyNow(go);
				}
			}
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			Action build;
			if (scenes.TryGetValue(name, out build)) {
				sleeping = new List<Component>();
				try {
					build();
				} finally {
					List<Component> toWake = sleeping;
					sleeping = null;
					foreach (Component c in toWake) {
						Awaken(c);
					}
				}
			}
		}

		internal static void Awaken(Component c) {
			Behaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || !c.gameObject.active || c.gameObject.isPrefab || !c) {
				return;
			}
			if (sleeping != null) {
				if (!sleeping.Contains(c)) {
					sleeping.Add(c);
				}
				return;
			}
			// Only Awake is sent, while Unity follows Awake with OnEnable; this stub never sends
			// OnEnable.
			b.awoken = true;
			Send(c, "Awake");
		}

		static void runStarts() {
			bool any = true;
			while (any) {
				any = false;
				foreach (MonoBehaviour b in live()) {
					if (!b.started && b.awoken && b.enabled && b.gameObject.active && b) {
						b.started = true;
						any = true;
						Send(b, "Start");
					}
				}
			}
		}

		static List<MonoBehaviour> live() {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in Scene.ToArray()) {
				if (go.active) {
					foreach (Component c in go.components) {
						if (c is MonoBehaviour) {
							found.Add((MonoBehaviour)c);
						}
					}
				}
			}
			return found;
		}

		static void broadcast(string message) {
			foreach (MonoBehaviour b in live()) {
				if (b.started && b.enabled && b.gameObject.active && b) {
					Send(b, message);
				}
			}
		}

		/// <summary>Calls the named message on c, found on its type or a base type, public or not,
		/// with the argument when the method takes one.</summary>
		internal static void Send(Component c, string message, params object[] args) {
			if (!(c is MonoBehaviour) || !c) {
				return;
			}
			MethodInfo[] found = find(c.GetType(), message);
			foreach (MethodInfo m in found) {
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length > 1 || (ps.Length == 1 && (args.Length == 0 || (args[0] != null && !ps[0].ParameterType.IsInstanceOfType(args[0]))))) {
					continue;
				}
				try {
					object result = m.Invoke(c, ps.Length == 1 ? new object[] { args[0] } : null);
					if (result is IEnumerator) {
						((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
					}
				} catch (TargetInvocationException e) {
					Fail(e.InnerException);
				}
				return;
			}
		}

		static MethodInfo[] find(Type type, string message) {
			string key = type.FullName + ":" + message;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && list.Count == 0; t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == message) {
							list.Add(m);
						}
					}
				}
				list.Sort((a, b) => b.GetParameters().Length - a.GetParameters().Length);
				found = list.ToArray();
				methods[key] = found;
			}
			return found;
		}

		internal static void Fail(Exception e) {
			Errors.Add(e);
			Debug.LogError(e);
		}

		internal static void ScheduleDestroy(Object obj, float at) {
			destroys.Add(new KeyValuePair<Object, float>(obj, at));
		}

		/// <summary>
		/// Only OnDisable is sent, and only to the destroyed object's own enabled scripts. Unity
		/// also calls OnDestroy, and reaches the scripts on child objects too; here children are
		/// only marked destroyed, with no message.
		/// </summary>
		static void destroyNow(Object obj) {
			if (!obj) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c is Behaviour && ((Behaviour)c).enabled && c.gameObject.active) {
					Send(c, "OnDisable");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				if (c is Behaviour && ((Behaviour)c).enabled && go.active) {
					Send(c, "OnDisable");
				}
			}
			go.transform.SetParent(null);
			markDestroyed(go);
		}

		static void markDestroyed(GameObject go) {
			foreach (Transform child in go.transform.children.ToArray()) {
				markDestroyed(child.gameObject);
			}
			Scene.Remove(go);
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = cloneTree(source, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.localPosition = position.Value;
				copy.transform.localRotation = rotation.Value;
			} else {
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
			}
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					copyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
				}
			}
			List<Component> wake = new List<Component>();
			foreach (Object o in map.Values) {
				if (o is GameObject) {
					Scene.Add((GameObject)o);
				} else {
					wake.Add((Component)o);
				}
			}
			foreach (Component c in wake) {
				Awaken(c);
			}
			return map[original];
		}

		static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name, true);
			copy.isPrefab = false;
			copy.layer = source.layer;
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
					nc.gameObject = copy;
					copy.components.Add(nc);
					map[c] = nc;
				}
			}
			foreach (Transform child in source.transform.children) {
				cloneTree(child.gameObject, map).transform.SetParent(copy.transform);
			}
			return copy;
		}

		static readonly object skip = new object();

		/// <summary>Copies what the engine would serialise: for engine and plug-in types every field,
		/// for the game's scripts the public and [SerializeField] ones.</summary>
		static void copyFields(object from, object to, Type type, Dictionary<Object, Object> map) {
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) {
						continue;
					}
					object value = copyValue(f.GetValue(from), map);
					if (value != skip) {
						f.SetValue(to, value);
					}
				}
			}
		}

		static object copyValue(object value, Dictionary<Object, Object> map) {
			if (value == null) {
				return null;
			}
			Type type = value.GetType();
			if (value is Object) {
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (type.IsValueType || value is string) {
				return value;
			}
			if (type.IsArray) {
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) {
					object item = copyValue(source.GetValue(i), map);
					copy.SetValue(item == skip ? null : item, i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) {
					object c = copyValue(item, map);
					copy.Add(c == skip ? null : c);
				}
				return copy;
			}
			if ((type.IsSerializable || type.Assembly == typeof(Engine).Assembly) && !type.Namespace.StartsWith("System") && !typeof(Delegate).IsAssignableFrom(type)) {
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				copyFields(value, copy, type, map);
				return copy;
			}
			return skip;
		}
	}
}
