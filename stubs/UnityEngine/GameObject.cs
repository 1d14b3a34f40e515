// Stand-in for the Unity engine (not Unity's code): a game object holding a transform and
// components, and the component base classes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		internal bool isPrefab;
		bool isActive = true;
		Transform myTransform;
		public int layer;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, false) {
		}

		internal GameObject(string name, bool prefab) {
			this.name = name;
			isPrefab = prefab;
			myTransform = new Transform();
			myTransform.gameObject = this;
			components.Add(myTransform);
			if (!prefab) {
				Engine.Scene.Add(this);
			}
		}

		public Transform transform {
			get { return myTransform; }
		}

		public bool active {
			get { return isActive; }
			set {
				if (isActive == value) {
					return;
				}
				isActive = value;
				foreach (Component c in components.ToArray()) {
					if (value) {
						Engine.Awaken(c);
					} else if (c is Behaviour && ((Behaviour)c).enabled) {
						Engine.Send(c, "OnDisable");
					}
				}
			}
		}

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && c) {
					return c;
				}
			}
			return null;
		}

		public Component GetComponentInChildren(Type type) {
			Component[] found = GetComponentsInChildren(type);
			return found.Length > 0 ? found[0] : null;
		}

		public Component[] GetComponentsInChildren(Type type) {
			List<Component> found = new List<Component>();
			collect(type, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)c);
		}

		void collect(Type type, List<Component> found) {
			if (!isActive) {
				return;
			}
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && c) {
					found.Add(c);
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.collect(type, found);
			}
		}

		public void SendMessage(string methodName) {
			foreach (Component c in components.ToArray()) {
				Engine.Send(c, methodName);
			}
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
	}

	public class Component : Object {
		internal GameObject myGameObject;

		public GameObject gameObject {
			get { return myGameObject; }
			internal set { myGameObject = value; }
		}

		public Transform transform {
			get { return myGameObject.transform; }
		}

		public override string name {
			get { return myGameObject.name; }
			set { myGameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component {
			return myGameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return myGameObject.GetComponent(type);
		}

		public Component GetComponentInChildren(Type type) {
			return myGameObject.GetComponentInChildren(type);
		}

		public Component[] GetComponentsInChildren(Type type) {
			return myGameObject.GetComponentsInChildren(type);
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return myGameObject.GetComponentsInChildren<T>();
		}

		public Rigidbody rigidbody { get { return myGameObject.rigidbody; } }
		public Collider collider { get { return myGameObject.collider; } }
		public Renderer renderer { get { return myGameObject.renderer; } }
		public AudioSource audio { get { return myGameObject.audio; } }
		public ConstantForce constantForce { get { return myGameObject.constantForce; } }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool awoken;
		internal bool started;

		public bool enabled {
			get { return isEnabled; }
			// Only switching a behaviour off sends a message in this stub: switching it back on
			// sends no OnEnable, unlike Unity, which calls OnEnable when an enabled behaviour on
			// an active object is turned on.
			set {
				if (isEnabled && !value && awoken) {
					Engine.Send(this, "OnDisable");
				}
				isEnabled = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			Engine.Coroutines.Add(c);
			c.Step();
			return c;
		}

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.Invokes.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() {
			Engine.Invokes.RemoveAll(t => t.owner == this);
		}

		public void CancelInvoke(string methodName) {
			Engine.Invokes.RemoveAll(t => t.owner == this && t.method == methodName);
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		internal float resumeAt;
		internal int lastFrame;
		Coroutine waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready {
			get { return !done && Time.time >= resumeAt && lastFrame != Time.frameCount && (waitingFor == null || waitingFor.done); }
		}

		internal void Step() {
			lastFrame = Time.frameCount;
			try {
				done = !routine.MoveNext();
			} catch (Exception e) {
				Engine.Fail(e);
				done = true;
			}
			if (done) {
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = wait != null ? Time.time + wait.seconds : Time.time;
			waitingFor = routine.Current as Coroutine;
		}
	}
}
