// Stand-in for Unity's engine (UnityEngine): GameObject, a named, tagged node of the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keptOnLoad;
		internal bool pendingDestroy;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			World.objects.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var type in components)
			{
				AddComponent(type);
			}
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeSelfFlag; }
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag)
			{
				return;
			}
			var before = World.ActiveStates(this);
			activeSelfFlag = value;
			World.ApplyActivation(before);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			var component = (Component)Activator.CreateInstance(componentType, true);
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy && World.suspendAwake == 0)
			{
				World.Wake(component);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (var component in components)
			{
				if (!component.destroyed && type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			var found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (var component in go.components)
			{
				if (!component.destroyed && component is T)
				{
					found.Add((T)(object)component);
				}
			}
			foreach (var child in go.transform.children)
			{
				Collect(child.gameObject, includeInactive, found);
			}
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var component = t.gameObject.GetComponent<T>();
				if (component != null && t.gameObject.activeInHierarchy)
				{
					return component;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Here no receiver is required. Unity's one-argument SendMessage logs an error when no
		/// component has the method.
		/// </summary>
		public void SendMessage(string methodName)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (var component in components.ToArray())
			{
				if (component is Behaviour && !component.destroyed)
				{
					World.Send((Behaviour)component, methodName);
				}
			}
		}

		/// <summary>
		/// Compares the whole name only. Unity's GameObject.Find also reads a name containing '/'
		/// as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (var go in World.objects)
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// Any tag is accepted here, and an unknown one gives an empty array. Unity throws for a
		/// tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return World.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}
}
