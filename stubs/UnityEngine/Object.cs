// Stand-in for the Unity engine (UnityEngine): plain replacement so the game's scripts run without Unity.
// Objects: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		// As in Unity: a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null, bn = (object)b == null;
			if (an && bn) return true;
			if (bn) return a.destroyed;
			if (an) return b.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public override bool Equals(object other) { return this == (other as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj, 0); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.Root().gameObject.keep = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		internal bool m_active = true;
		Transform m_transform;

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.gameObject = this;
			components.Add(m_transform);
			Engine.objects.Add(this);
		}

		public string tag = "Untagged";
		public Transform transform { get { return m_transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public bool activeSelf { get { return m_active; } }
		internal bool activeInHierarchy { get { return m_active && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Deactivating sends no OnDisable, and activating runs only Awake on the objects that have
		/// not yet been awoken, with no OnEnable, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			m_active = value;
			if (value) Engine.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			Component c = Engine.NewComponent(this, componentType);
			if (activeInHierarchy) Engine.Awake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		internal List<T> InChildren<T>(List<T> list) where T : Component
		{
			if (!activeInHierarchy) return list;
			foreach (Component c in components)
				if (c is T t) list.Add(t);
			foreach (Transform child in m_transform.children)
				child.gameObject.InChildren(list);
			return list;
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, false, null); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, true, value); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.activeInHierarchy && go.tag == tag) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } internal set { m_gameObject = value; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_gameObject.InChildren(new List<T>()).ToArray(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal int guiDepth;

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Timer { target = this, method = methodName, left = time }); }
	}

	public sealed class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform m_parent;
		Vector3 m_position;
		Quaternion m_rotation = Quaternion.identity;

		internal Transform() { }

		// World positions only: moving a parent moves its children by the same offset.
		public Vector3 position
		{
			get { return m_position; }
			set
			{
				Vector3 d = value - m_position;
				m_position = value;
				foreach (Transform c in children) c.position = c.position + d;
			}
		}
		/// <summary>
		/// Setting the rotation turns only this transform: its children keep their own rotation and
		/// position, whereas in Unity they turn with their parent about its pivot.
		/// </summary>
		public Quaternion rotation { get { return m_rotation; } set { m_rotation = value; } }
		public Vector3 eulerAngles { get { return m_rotation.eulerAngles; } set { m_rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// A plain stored value: it neither scales the children nor affects any position, unlike a
		/// Unity transform's scale.
		/// </summary>
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 forward { get { return m_rotation * Vector3.forward; } }
		public Vector3 up { get { return m_rotation * Vector3.up; } }
		public Vector3 right { get { return m_rotation * Vector3.right; } }

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (m_parent != null) m_parent.children.Remove(this);
				m_parent = value;
				if (value != null) value.children.Add(this);
			}
		}
		internal Transform Root() { return m_parent == null ? this : m_parent.Root(); }

		public void Rotate(Vector3 eulerAngles) { m_rotation = Quaternion.Mul(m_rotation, Quaternion.Euler(eulerAngles)); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - m_position;
			if (d.magnitude > 1E-05f) m_rotation = Quaternion.LookRotation(d);
		}
		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray()) c.parent = null;
		}
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform found = null;
				foreach (Transform c in t.children)
					if (c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
	}
}
