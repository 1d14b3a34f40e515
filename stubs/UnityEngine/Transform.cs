// Stand-in for the Unity engine (not Unity's code): position, rotation and scale in a parent
// hierarchy.
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space {
		World,
		Self
	}

	public sealed class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform myParent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return myParent; }
			// Keeps only world position and rotation; Unity's parent setter also adjusts
			// localScale to keep the world scale, so under a scaled parent a child's world size
			// changes here but not in Unity.
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				SetParent(value);
				position = pos;
				rotation = rot;
			}
		}

		internal void SetParent(Transform value) {
			if (myParent != null) {
				myParent.children.Remove(this);
			}
			myParent = value;
			if (value != null) {
				value.children.Add(this);
			}
		}

		public Transform root {
			get { return myParent == null ? this : myParent.root; }
		}

		internal Vector3 lossyScale {
			get { return myParent == null ? localScale : Vector3.Scale(myParent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return myParent == null ? localPosition : myParent.position + myParent.rotation * Vector3.Scale(myParent.lossyScale, localPosition); }
			set {
				if (myParent == null) {
					localPosition = value;
				} else {
					Vector3 local = Quaternion.Inverse(myParent.rotation) * (value - myParent.position);
					Vector3 scale = myParent.lossyScale;
					localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
				}
			}
		}

		public Quaternion rotation {
			get { return myParent == null ? localRotation : myParent.rotation * localRotation; }
			set { localRotation = myParent == null ? value : Quaternion.Inverse(myParent.rotation) * value; }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public void Translate(Vector3 translation) {
			Translate(translation, Space.Self);
		}

		public void Translate(float x, float y, float z) {
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo) {
			if (relativeTo == Space.Self) {
				localRotation = localRotation * Quaternion.Euler(eulerAngles);
			} else {
				rotation = Quaternion.Euler(eulerAngles) * rotation;
			}
		}
	}
}
