// Stand-in for Unity's engine (UnityEngine): Object, the base of everything the scene holds, and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;

		readonly int instanceId = ++lastId;
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other == null ? destroyed : other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public static void Destroy(Object obj)
		{
			World.Destroy(obj);
		}

		/// <summary>
		/// Here a child's whole root is kept. Unity's DontDestroyOnLoad works only on root objects
		/// and warns for others.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				go.transform.root.gameObject.keptOnLoad = true;
			}
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is Material)
			{
				return new Material((Material)original);
			}
			// Apart from a Material, only game objects and components get past this cast. Any
			// other Object, such as a ScriptableObject, fails here, while Unity clones those too.
			var sourceObject = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			World.suspendAwake++;
			GameObject copy;
			try
			{
				copy = CloneTree(sourceObject, null, map);
				copy.name = sourceObject.name + "(Clone)";
				copy.transform.position = position ?? sourceObject.transform.position;
				copy.transform.rotation = rotation ?? sourceObject.transform.rotation;
				copy.transform.localScale = sourceObject.transform.localScale;
				foreach (var pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						CopyFields(pair.Key, pair.Value, map);
					}
				}
			}
			finally
			{
				World.suspendAwake--;
			}
			World.WakeTree(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfFlag = source.activeSelf;
			if (parent != null)
			{
				copy.transform.AttachTo(parent);
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var component in source.components)
			{
				if (!(component is Transform))
				{
					var added = copy.AddComponent(component.GetType());
					if (component is Behaviour)
					{
						((Behaviour)added).enabledFlag = ((Behaviour)component).enabledFlag;
					}
					map[component] = added;
				}
			}
			for (int i = 0; i < source.transform.childCount; i++)
			{
				CloneTree(source.transform.GetChild(i).gameObject, copy.transform, map);
			}
			return copy;
		}

		// Copies what Unity would serialize: public fields and [SerializeField] ones (every field of the engine's
		// own components), deep for arrays, lists and [Serializable] classes; references into the copied tree follow it.
		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (var type = source.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
			{
				bool engineType = type.Assembly == typeof(Object).Assembly;
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = field.IsPublic ? !field.IsNotSerialized : field.IsDefined(typeof(SerializeField), false);
					if (engineType || serialized)
					{
						field.SetValue(target, CopyValue(field.GetValue(source), map));
					}
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType || value is Delegate)
			{
				return value;
			}
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (value is Array)
			{
				var array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return array;
			}
			// Dictionaries are rebuilt here, and delegates, above, are kept as they are. Unity
			// serializes neither, so in its clones such fields hold what the class's initializers
			// set.
			if (value is IList || value is IDictionary)
			{
				var copy = Activator.CreateInstance(value.GetType());
				if (value is IList)
				{
					foreach (var item in (IList)value)
					{
						((IList)copy).Add(CopyValue(item, map));
					}
				}
				else
				{
					foreach (DictionaryEntry entry in (IDictionary)value)
					{
						((IDictionary)copy)[entry.Key] = CopyValue(entry.Value, map);
					}
				}
				return copy;
			}
			if (value.GetType().IsSerializable)
			{
				var copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			var instance = (ScriptableObject)Activator.CreateInstance(type, true);
			instance.name = type.Name;
			return instance;
		}
	}
}
