// Stand-in for the Unity engine (not Unity's code): input, as the host sets it.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		None,
		A,
		D,
		S,
		W,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow,
		Escape,
		Menu
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static Touch[] touches = new Touch[0];
		/// <summary>Host-settable device tilt.</summary>
		public static Vector3 acceleration;

		internal static void Reset() {
			held.Clear();
			heldBefore.Clear();
			down.Clear();
			touches = new Touch[0];
			acceleration = Vector3.zero;
		}

		/// <summary>Host side: holds or releases a key from the next frame on.</summary>
		public static void SetKey(KeyCode key, bool isHeld) {
			if (isHeld) {
				held.Add(key);
			} else {
				held.Remove(key);
			}
		}

		/// <summary>Host side: the touches on the screen now.</summary>
		public static void SetTouches(params Touch[] current) {
			touches = current;
		}

		internal static void BeginFrame() {
			down.Clear();
			foreach (KeyCode key in held) {
				if (!heldBefore.Contains(key)) {
					down.Add(key);
				}
			}
			heldBefore.Clear();
			heldBefore.UnionWith(held);
		}

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}
	}
}
