// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Not the engine: a plain replacement that lets the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = string.Empty;
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_Destroyed;
			bool bNull = (object)b == null || b.m_Destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && m_Destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }

		/// <summary>
		/// Destruction happens at once here: the object compares equal to null and leaves the scene
		/// before the call returns, and a component is removed from its object's list; Unity
		/// destroys it only after the current frame's Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) { c.gameObject.components.Remove(c); c.m_Destroyed = true; if (c is MonoBehaviour mb) mb.StopAllCoroutines(); }
			else obj.m_Destroyed = true;
		}

		public static Object[] FindSceneObjectsOfType(Type type)
		{
			var found = Engine.SceneObjects().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
			var array = Array.CreateInstance(type, found.Length);
			Array.Copy(found, array, found.Length);
			return (Object[])array;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool m_Active = true;
		internal bool m_Prefab;

		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Engine.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy {
			get { return m_Active && !m_Destroyed && (transform.parent == null ? !m_Prefab : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			m_Active = value;
			// Activating here only sends Awake to behaviours that have not yet had it; OnEnable
			// and OnDisable are never sent, whereas Unity sends them when an object turns active
			// or inactive and when a behaviour's enabled changes.
			if (activeInHierarchy && !Engine.loading) Engine.AwakeTree(this);
		}

		/// <summary>Stand-in API: keeps this object out of the scene as a prefab (not updated, not found).</summary>
		public void MakePrefab() { m_Prefab = true; Engine.roots.Remove(this); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type) == null) AddComponent(req.m_Type);
			return AddComponentOnly(type);
		}

		internal Component AddComponentOnly(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && !Engine.loading) Engine.AwakeComponent(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>()
		{
			// Components on inactive children are included here, and GetComponentInChildren below
			// also searches inactive children; Unity skips inactive objects in both unless told to
			// include them.
			return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			var own = GetComponent<T>();
			if (own != null) return own;
			foreach (var child in transform.children) {
				var found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.SendMessage(this, methodName, value, options);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject Find(string path)
		{
			var parts = path.Split('/');
			if (parts.Length == 1)
				return Engine.SceneObjects().FirstOrDefault(go => go.name == path && go.activeInHierarchy);
			var root = Engine.roots.FirstOrDefault(go => go.name == parts[0] && go.activeInHierarchy);
			var t = root == null ? null : root.transform.FindChild(string.Join("/", parts.Skip(1)));
			return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
		}

		internal void DestroyTree()
		{
			transform.parent = null;
			Engine.roots.Remove(this);
			foreach (var child in transform.children.ToArray()) child.gameObject.DestroyTree();
			foreach (var c in components.ToArray()) Destroy(c);
			m_Destroyed = true;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } internal set { m_GameObject = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool m_Awoken;
		internal bool m_Started;
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(null, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, Engine.Call(this, methodName, null, false) as IEnumerator); }

		Coroutine StartCoroutine(string methodName, IEnumerator routine)
		{
			var co = new Coroutine(methodName, routine);
			coroutines.Add(co);
			co.Advance();
			return co;
		}

		public void StopCoroutine(string methodName) { coroutines.RemoveAll(c => c.name == methodName); }
		public void StopAllCoroutines() { coroutines.Clear(); }
	}

	public class Transform : Component
	{
		Transform m_Parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return m_Parent; }
			set {
				var pos = position;
				var rot = rotation;
				if (m_Parent != null) m_Parent.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				m_Parent = value;
				if (value != null) value.children.Add(this);
				else if (!gameObject.m_Prefab && !gameObject.m_Destroyed) Engine.roots.Add(gameObject);
				// Only position and rotation are carried over, so localScale stays as it was and a
				// scaled new parent changes the child's world size; Unity's parent setter also
				// keeps the world scale.
				position = pos;
				rotation = rot;
				if (gameObject.activeInHierarchy && !Engine.loading) Engine.AwakeTree(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position {
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Euler(0, 0, value.angle - m_Parent.rotation.angle); }
		}
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 TransformPoint(Vector3 local)
		{
			var p = localRotation * Vector3.Scale(local, localScale) + localPosition;
			return m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 world)
		{
			var p = (m_Parent == null ? world : m_Parent.InverseTransformPoint(world)) - localPosition;
			p = Quaternion.Euler(0, 0, -localRotation.angle) * p;
			return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public Matrix4x4 localToWorldMatrix {
			get {
				var local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
			}
		}

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
