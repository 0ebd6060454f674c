// Stand-in for Unity's engine (UnityEngine): the scene's objects and the frame loop that runs their scripts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal const int EndOfFramePhase = 7;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static int suspendAwake;
		internal static int phase;

		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		static MethodInfo FindMessage(Type type, string name)
		{
			var key = type.FullName + "." + name;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (var t = type; t != null && method == null; t = t.BaseType)
				{
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Only a method with no parameters or a single int parameter counts as a
						// message in this stub, so a message that takes another type, such as
						// OnCollisionEnter with its Collision argument, is never found or sent,
						// unlike Unity, which calls it.
						if (m.Name == name && (m.GetParameters().Length == 0 || (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(int))))
						{
							method = m;
							break;
						}
					}
				}
				messages[key] = method;
			}
			return method;
		}

		// Sends a message by name, as Unity does: a script's exception is logged and the frame goes on
		internal static object Send(Behaviour target, string name, int argument = 0)
		{
			var method = FindMessage(target.GetType(), name);
			if (method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void Wake(Component component)
		{
			var behaviour = component as Behaviour;
			if (behaviour == null || behaviour.awoken)
			{
				return;
			}
			behaviour.awoken = true;
			Send(behaviour, "Awake");
			if (behaviour.enabledFlag && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
			{
				Send(behaviour, "OnEnable");
			}
		}

		internal static void WakeTree(GameObject root)
		{
			if (suspendAwake > 0 || !root.activeInHierarchy)
			{
				return;
			}
			foreach (var component in root.components.ToArray())
			{
				Wake(component);
			}
			foreach (var child in root.transform.children.ToArray())
			{
				WakeTree(child.gameObject);
			}
		}

		internal static Dictionary<GameObject, bool> ActiveStates(GameObject root)
		{
			var states = new Dictionary<GameObject, bool>();
			AddStates(root, states);
			return states;
		}

		static void AddStates(GameObject go, Dictionary<GameObject, bool> states)
		{
			states[go] = go.activeInHierarchy;
			foreach (var child in go.transform.children)
			{
				AddStates(child.gameObject, states);
			}
		}

		// After SetActive or a new parent: wake, enable or disable what changed, and stop the coroutines of what went inactive
		internal static void ApplyActivation(Dictionary<GameObject, bool> before)
		{
			foreach (var pair in before)
			{
				var go = pair.Key;
				bool now = go.activeInHierarchy;
				if (now == pair.Value)
				{
					continue;
				}
				foreach (var component in go.components.ToArray())
				{
					var behaviour = component as Behaviour;
					if (behaviour == null)
					{
						continue;
					}
					if (now)
					{
						if (!behaviour.awoken)
						{
							if (suspendAwake == 0)
							{
								Wake(behaviour);
							}
						}
						else if (behaviour.enabledFlag)
						{
							Send(behaviour, "OnEnable");
						}
					}
					else
					{
						if (behaviour.awoken && behaviour.enabledFlag)
						{
							Send(behaviour, "OnDisable");
						}
						if (behaviour is MonoBehaviour)
						{
							((MonoBehaviour)behaviour).StopAllCoroutines();
						}
					}
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			if (obj is GameObject)
			{
				MarkPending((GameObject)obj);
			}
			else if (obj is Component)
			{
				((Component)obj).pendingDestroy = true;
			}
			destroyQueue.Add(obj);
		}

		static void MarkPending(GameObject go)
		{
			go.pendingDestroy = true;
			foreach (var child in go.transform.children)
			{
				MarkPending(child.gameObject);
			}
		}

		internal static bool Waiting(Component component)
		{
			return component.pendingDestroy || component.gameObject.pendingDestroy || component.destroyed;
		}

		// Carries out a destroy at once: the object, its children and their components
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			var go = obj as GameObject;
			if (go == null)
			{
				var component = (Component)obj;
				RemoveComponent(component, component.gameObject.activeInHierarchy);
				component.gameObject.components.Remove(component);
				return;
			}
			bool wasActive = go.activeInHierarchy;
			foreach (var child in go.transform.children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			foreach (var component in go.components.ToArray())
			{
				RemoveComponent(component, wasActive);
			}
			go.transform.AttachTo(null);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void RemoveComponent(Component component, bool wasActive)
		{
			var behaviour = component as Behaviour;
			if (behaviour != null && behaviour.awoken)
			{
				if (wasActive && behaviour.enabledFlag)
				{
					Send(behaviour, "OnDisable");
				}
				Send(behaviour, "OnDestroy");
			}
			if (component is MonoBehaviour)
			{
				((MonoBehaviour)component).StopAllCoroutines();
			}
			component.destroyed = true;
		}

		static List<MonoBehaviour> Scripts()
		{
			var scripts = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
			{
				foreach (var component in go.components)
				{
					if (component is MonoBehaviour)
					{
						scripts.Add((MonoBehaviour)component);
					}
				}
			}
			return scripts;
		}

		static bool Runs(MonoBehaviour script)
		{
			return script.enabledFlag && script.awoken && !Waiting(script) && script.gameObject.activeInHierarchy;
		}

		static void SendToRunning(string message)
		{
			foreach (var script in Scripts())
			{
				if (script.started && Runs(script))
				{
					Send(script, message);
				}
			}
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (var coroutine in coroutines.ToArray())
			{
				if (coroutine.IsReady(endOfFrame))
				{
					coroutine.Advance();
				}
			}
			coroutines.RemoveAll(c => c.done || c.stopped);
		}

		internal static void Frame(float step)
		{
			Time.Advance(step);
			Input.Advance();
			foreach (var go in objects.ToArray())
			{
				foreach (var component in go.components.ToArray())
				{
					if (component is IPlayback && !component.destroyed)
					{
						((IPlayback)component).Advance();
					}
				}
			}
			phase = 1;
			foreach (var script in Scripts())
			{
				if (!script.started && Runs(script))
				{
					script.started = true;
					var routine = Send(script, "Start") as System.Collections.IEnumerator;
					if (routine != null)
					{
						script.StartCoroutine(routine);
					}
				}
			}
			// No FixedUpdate is sent anywhere in this stub's frame, unlike Unity, which calls it
			// on its fixed timestep, zero or more times per frame, ahead of Update.
			phase = 2;
			SendToRunning("Update");
			phase = 3;
			ResumeCoroutines(false);
			phase = 4;
			SendToRunning("LateUpdate");
			phase = 5;
			foreach (var script in Scripts())
			{
				if (script.started && Runs(script) && script.GetComponent<Camera>() != null)
				{
					Send(script, "OnPreCull");
					Send(script, "OnPreRender");
					Send(script, "OnPostRender");
				}
			}
			phase = 6;
			foreach (var script in Scripts())
			{
				if (script.started && Runs(script))
				{
					// OnGUI reaches each running script once per frame in this stub, whereas Unity
					// calls it once for each GUI event, usually several times in a frame.
					GUI.BeginCall();
					Send(script, "OnGUI");
				}
			}
			phase = EndOfFramePhase;
			ResumeCoroutines(true);
			phase = 8;
			foreach (var obj in destroyQueue.ToArray())
			{
				DestroyNow(obj);
			}
			destroyQueue.Clear();
			Application.LoadPendingLevel();
			phase = 0;
		}

		// Replaces the scene with a level: what is not kept is destroyed, the level is built, then woken
		internal static void LoadLevel(int index, bool announce)
		{
			foreach (var go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad)
				{
					DestroyNow(go);
				}
			}
			Application.SetLoadedLevel(index);
			suspendAwake++;
			try
			{
				Host.levels[index].Value();
			}
			finally
			{
				suspendAwake--;
			}
			foreach (var go in objects.ToArray())
			{
				if (go.transform.parent == null)
				{
					WakeTree(go);
				}
			}
			if (announce)
			{
				foreach (var script in Scripts())
				{
					if (script.awoken && !Waiting(script) && script.gameObject.activeInHierarchy)
					{
						Send(script, "OnLevelWasLoaded", index);
					}
				}
			}
		}

		// Empties the world without running any script
		internal static void Clear()
		{
			foreach (var go in objects)
			{
				go.destroyed = true;
				foreach (var component in go.components)
				{
					component.destroyed = true;
				}
			}
			foreach (var coroutine in coroutines)
			{
				coroutine.stopped = true;
			}
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			suspendAwake = 0;
			phase = 0;
		}
	}

	// Components that play over time (audio, animation) and move on at the start of each frame
	internal interface IPlayback
	{
		void Advance();
	}
}
