// Stand-in for the Unity engine: Transform, a tree of local position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion _localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get => _localRotation; set => _localRotation = value.Normalized(); }

		public Vector3 position {
			get => _parent ? _parent.TransformPoint(localPosition) : localPosition;
			set => localPosition = _parent ? _parent.InverseTransformPoint(value) : value;
		}

		public Quaternion rotation {
			get => _parent ? _parent.rotation * _localRotation : _localRotation;
			set => localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value.Normalized() : value;
		}

		public Vector3 lossyScale => _parent ? Vector3.Scale(_parent.lossyScale, localScale) : localScale;

		// A new parent keeps the world position and rotation.
		public Transform parent {
			get => _parent;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform value) {
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
		}

		public int GetChildCount() => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Matches direct children by exact name only; Unity also accepts a path with slashes.
		/// </summary>
		public Transform FindChild(string name) => children.Find(c => c.name == name);

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = localPosition + _localRotation * Vector3.Scale(localScale, p);
			return _parent ? _parent.TransformPoint(local) : local;
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(_localRotation) * ((_parent ? _parent.InverseTransformPoint(p) : p) - localPosition);
			return new Vector3(Divide(local.x, localScale.x), Divide(local.y, localScale.y), Divide(local.z, localScale.z));
		}

		static float Divide(float a, float b) => b == 0 ? 0 : a / b;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Translate(Vector3 translation) => position += rotation * translation;

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = _localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public void LookAt(Vector3 worldPosition) {
			if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
		}
	}
}
