// Stand-in for the Unity engine: Object (fake null, Instantiate, deferred Destroy), GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }

		static bool Alive(Object o) => !(o is null) && !o.destroyed;
		// A destroyed object equals null and converts to false, as in Unity.
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		/// <summary>
		/// Gives only the name in this stub; Unity's ToString adds the type in parentheses after
		/// it, so logged objects read differently here.
		/// </summary>
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Copy(original, null, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Copy(original, position, rotation);

		// Copies the object's whole GameObject tree into the open scene; references into the tree point at the copy.
		static Object Copy(Object original, Vector3? position, Quaternion rotation) {
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			foreach (var made in map.Values) {
				if (made is MonoBehaviour b) Host.Send(b, "Awake");
				if (made is AudioSource a && a.playOnAwake) a.Play();
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(source.name) { tag = source.tag };
			map[source] = go;
			Transform st = source.transform, t = go.transform;
			map[st] = t;
			t.SetParent(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (var c in source.components)
				if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in st.children.ToArray()) CopyTree(child.gameObject, t, map);
			return go;
		}

		// The engine's own components copy every field; a script copies its public fields, as Unity serializes them.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Private script fields marked SerializeField are skipped here, though Unity
					// copies them on Instantiate.
					if (!f.IsPublic && type.Assembly != typeof(Object).Assembly) continue;
					if (f.Name == nameof(MonoBehaviour.started)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		public static void Destroy(Object obj) {
			if (Alive(obj)) Host.pendingDestroy.Add(obj);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = Attach(new Transform());
			Host.scene.Add(this);
		}

		public GameObject gameObject => this;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();

		internal T Attach<T>(T c) where T : Component {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = Attach(new T());
			if (c is MonoBehaviour b) Host.Send(b, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (var c in components)
				if (c is T t && !c.destroyed) return t;
			return null;
		}

		/// <summary>
		/// A name with slashes is matched whole in this stub, not read as a path down the hierarchy
		/// as Unity does.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (var go in Host.scene)
				if (!go.destroyed && go.name == name) return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, while Unity throws a
		/// UnityException for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Host.scene.FindAll(go => !go.destroyed && go.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field in this stub: switching it sends no OnEnable or OnDisable, which Unity
		/// sends to scripts.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public static void print(object message) => Debug.Log(message);
	}
}
