// Stand-in for the Unity engine (not Unity itself): GameObject with its components, activation and
// the Awake / OnEnable / OnDisable messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		/// <summary>A prefab or other asset: not in the scene, never awake.</summary>
		internal bool isAsset;

		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false)
		{
			StandIn.gameObjects.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool detached)
		{
			this.name = name;
			activeSelf = true;
			// Every object here gets a RectTransform, while a new GameObject in Unity gets a plain
			// Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
		}

		public bool activeInHierarchy
		{
			get
			{
				if (isAsset || destroyed || !activeSelf) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			if (!value && was) SendDisable();
			activeSelf = value;
			if (value && activeInHierarchy) Activate();
		}

		void SendDisable()
		{
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) child.gameObject.SendDisable();
			}
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken && b.enabled) StandIn.Send(b, "OnDisable");
			}
		}

		/// <summary>Awake (once) and OnEnable for every component now active in the hierarchy.</summary>
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) c.Wake();
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) child.gameObject.Activate();
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) c.Wake();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public Component[] GetComponents(Type type)
		{
			return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeSelf) return;
			found.AddRange(go.GetComponents(typeof(T)).Cast<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			bool sent = false;
			foreach (Component c in components.ToArray()) sent |= StandIn.Send(c, methodName);
			// A missing receiver throws here; Unity logs an error instead.
			if (!sent && options == SendMessageOptions.RequireReceiver) throw new MissingMethodException(name, methodName);
		}

		/// <summary>An active object by name, or by path "parent/child".</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in StandIn.gameObjects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (name.Contains("/"))
				{
					// Only a root name followed by the rest of the path is handled, and the found
					// child is not checked for being active; Unity also takes a leading slash for
					// a root and returns only active objects.
					Transform t = go.transform.parent == null ? go.transform.Find(name.Substring(name.IndexOf('/') + 1)) : null;
					if (t != null && go.name == name.Substring(0, name.IndexOf('/'))) return t.gameObject;
				}
				else if (go.name == name) return go;
			}
			return null;
		}

		/// <summary>OnDisable once for the whole tree (disabled: the parent sent it), then OnDestroy.</summary>
		internal void DestroyNow(bool disabled = false)
		{
			if (destroyed) return;
			if (!disabled && activeInHierarchy) SendDisable();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow(true);
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) StandIn.Send(c, "OnDestroy");
				c.destroyed = true;
			}
			destroyed = true;
			if (transform.parent != null) transform.parent.children.Remove(transform);
			StandIn.gameObjects.Remove(this);
		}
	}
}
