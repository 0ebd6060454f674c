// Stand-in for Unity's engine (UnityEngine): Component, Behaviour and MonoBehaviour, the base of every script.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Component forwards name, tag and lookups to its GameObject. Behaviour sends OnEnable or
	/// OnDisable through World only on a real change, after Awake, on an active object that is not
	/// destroyed. MonoBehaviour lists each coroutine on itself and in World and runs it to its
	/// first yield at once.
	/// </summary>
	public class Component : Object
	{
		internal bool pendingDestroy;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return gameObject.GetComponentInParent<T>();
		}

		// Unity 4's shortcuts to a sibling component
		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		internal bool awoken;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (value == enabledFlag)
				{
					return;
				}
				enabledFlag = value;
				if (awoken && gameObject.activeInHierarchy && !destroyed)
				{
					World.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy || destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(this, routine);
			coroutines.Add(coroutine);
			World.coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (var coroutine in coroutines)
			{
				coroutine.stopped = true;
			}
			coroutines.Clear();
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
