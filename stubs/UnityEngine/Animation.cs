// Stand-in for Unity's engine (UnityEngine): legacy Animation, Animator and AnimationCurve. Clips play for their
// length (by their state's speed) and nothing is moved.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	[Serializable]
	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;
		public bool enabled;

		public float length
		{
			get { return clip.length; }
		}

		internal bool Loops
		{
			get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; }
		}
	}

	public class Animation : Behaviour, IPlayback
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		WrapMode mode;
		List<AnimationState> states = new List<AnimationState>();

		public WrapMode wrapMode
		{
			get { return mode; }
			set
			{
				mode = value;
				foreach (var state in states)
				{
					state.wrapMode = value;
				}
			}
		}

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode == WrapMode.Default ? mode : clip.wrapMode });
		}

		public bool isPlaying
		{
			get { return states.Exists(s => s.enabled); }
		}

		public bool IsPlaying(string name)
		{
			var state = this[name];
			return state != null && state.enabled;
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			var state = this[animation];
			if (state == null && clip != null && clip.name == animation)
			{
				AddClip(clip, animation);
				state = this[animation];
			}
			if (state == null || !gameObject.activeInHierarchy)
			{
				return false;
			}
			foreach (var other in states)
			{
				if (other != state)
				{
					other.enabled = false;
					other.time = 0f;
				}
			}
			if (!state.enabled)
			{
				state.time = 0f;
			}
			state.enabled = true;
			return true;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			// fadeLength is ignored and the clip simply plays, unlike Unity, which blends over
			// fadeLength seconds.
			Play(animation);
		}

		public void Stop()
		{
			foreach (var state in states)
			{
				state.enabled = false;
				state.time = 0f;
			}
		}

		void OnEnable()
		{
			if (playAutomatically && clip != null)
			{
				Play();
			}
		}

		void IPlayback.Advance()
		{
			if (!enabled || !gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (var state in states)
			{
				if (!state.enabled)
				{
					continue;
				}
				state.time += Time.deltaTime * state.speed;
				if (state.length <= 0f || state.time >= state.length)
				{
					if (state.Loops && state.length > 0f)
					{
						state.time %= state.length;
					}
					else
					{
						// ClampForever ends the state here too; in Unity such a state holds its
						// last frame and keeps playing.
						state.enabled = false;
					}
				}
			}
		}
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;

		public bool IsName(string name)
		{
			return stateName == name;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		string state;

		public int layerCount
		{
			// Always one layer here, whereas Unity gives the controller's layer count.
			get { return 1; }
		}

		public void Play(string stateName)
		{
			state = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { stateName = state };
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	// Evaluated straight between its keys
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve()
		{
			keys = new Keyframe[0];
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0)
			{
				return 0f;
			}
			if (time <= keys[0].time)
			{
				return keys[0].value;
			}
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					// Interpolates in straight lines between keys; Unity's curves use the keys'
					// tangents, so in-between values can differ.
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
