// Stand-in for the Unity engine (UnityEngine): a plain stand-in for its object model, GameObjects,
// components and transforms. Not Unity: only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;
		internal virtual bool IsDead { get { return destroyed; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.IsDead; }

		/// <summary>
		/// Destroys at once and assumes a GameObject. Unity waits until the end of the frame, and
		/// when given a component it removes only that component.
		/// </summary>
		public static void Destroy(Object o)
		{
			((GameObject)o).DestroyTree();
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : (GameObject)o;
			go.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in GameObject.All())
				if (go.activeInHierarchy && go.GetComponent<T>() != null) return go.GetComponent<T>();
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool IsDead { get { return gameObject.destroyed; } }
		internal bool awoken, started;
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutine(routine); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			// Each object here gets a RectTransform, unlike Unity, where a new GameObject gets a
			// plain Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			Host.roots.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Host.Activate(this);
			else if (was && !activeInHierarchy) foreach (GameObject go in Tree()) foreach (Component c in go.components) Host.StopAll(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && !Host.loading) Host.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>An active object by name, or by a path "A/B/C" from an active A.</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject go in All())
			{
				if (go.name != names[0] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				for (int i = 1; i < names.Length && t != null; i++) t = t.FindChild(names[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) Host.Call(c, methodName, new object[] { value });
		}

		internal static IEnumerable<GameObject> All() { return Host.roots.ToArray().SelectMany(r => r.Tree()); }

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform t in transform.children.ToArray())
				foreach (GameObject go in t.gameObject.Tree()) yield return go;
		}

		internal void DestroyTree()
		{
			foreach (GameObject go in Tree().ToArray())
			{
				go.destroyed = true;
				foreach (Component c in go.components) { Host.StopAll(c); Host.Call(c, "OnDestroy", new object[0]); }
			}
			transform.parent = null;
			Host.roots.Remove(this);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 euler;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			// Reparenting leaves localPosition and localScale unchanged, unlike Unity's parent
			// setter, which keeps the world position.
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Host.roots.Remove(gameObject);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else if (!gameObject.destroyed) Host.roots.Add(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A direct child by name, active or not.</summary>
		public Transform FindChild(string childName) { return children.FirstOrDefault(c => c.name == childName); }

		/// <summary>Each angle is kept in [0,360).</summary>
		public Vector3 eulerAngles
		{
			get { return euler; }
			set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}
		static float Wrap(float angle) { angle %= 360f; return angle < 0 ? angle + 360f : angle; }

		public void Rotate(Vector3 eulers) { eulerAngles = euler + eulers; }
		/// <summary>
		/// Adds to the local position without turning the offset by the rotation, unlike Unity's
		/// Translate, which by default moves along the object's own axes.
		/// </summary>
		public void Translate(float x, float y, float z) { localPosition = localPosition + new Vector3(x, y, z); }
	}

	public class RectTransform : Transform { }
}
