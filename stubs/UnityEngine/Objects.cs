// Stands in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Models objects, hierarchy and transforms: a destroyed object compares equal to null and
	/// tests false, each GameObject adds itself to the engine's object list when built and keeps
	/// its Transform as first component, and a Transform derives world values from local ones
	/// through its parent chain.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;
		// Each renderer and collider has its own material, as in Unity.
		internal Object Copy() => (Object)MemberwiseClone();

		public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
		public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab, keepOnLoad;
		bool activeSelf = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public Camera camera => GetComponent<Camera>();

		// Live: it and all its parents are active, and it is in the scene.
		internal bool live
		{
			get
			{
				if (destroyed || isPrefab) return false;
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelf) return false;
				return true;
			}
		}

		public bool active { get => activeSelf; set => SetActive(value); }
		public bool activeSelfState => activeSelf;
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Engine.AwakeLive(this);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.Descendants()) t.gameObject.activeSelf = value;
			if (value) Engine.AwakeLive(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && !Engine.building) Engine.AwakeLive(this);
			return c;
		}

		public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type && !c.destroyed);

		public void SendMessage(string method, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour script && !c.destroyed)
					received |= Engine.Call(script, method, value == null ? new object[0] : new[] { value }, true);
			if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>
		/// Matches the whole name only, unlike Unity, which also takes a path with slashes.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.live);
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 p = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(scale.x / p.x, scale.y / p.y, scale.z / p.z);
			}
		}

		internal IEnumerable<Transform> Descendants()
		{
			yield return this;
			foreach (Transform child in children.ToArray())
				foreach (Transform t in child.Descendants()) yield return t;
		}

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localRot * Vector3.Scale(localScale, p) + localPosition;
			return parent == null ? local : parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 p = Quaternion.Inverse(localRot) * ((parent == null ? world : parent.InverseTransformPoint(world)) - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRot : parent.rotation * localRot;
			set => localRot = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate(Vector3 euler) => localRot = localRot * Quaternion.Euler(euler);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 target) { if ((target - position).sqrMagnitude > 0) rotation = Quaternion.LookRotation(target - position, Vector3.up); }
		public void LookAt(Transform target) => LookAt(target.position);
		/// <summary>
		/// Searches direct children by name only, unlike Unity, which also takes a path with
		/// slashes.
		/// </summary>
		public Transform Find(string name) => children.Find(c => c.name == name);
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
