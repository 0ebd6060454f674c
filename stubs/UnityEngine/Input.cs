// Stand-in for Unity's engine (UnityEngine): Input, as the host sets it for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Advance, run by the frame loop, makes the host's next-frame values current and clears the
	/// one-frame touches and keys.
	/// </summary>
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None,
		Escape,
		R
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Vector2 nextPointer;
		internal static bool nextHeld;
		internal static Touch[] nextTouches = new Touch[0];
		internal static readonly HashSet<string> nextKeys = new HashSet<string>();

		static Vector2 pointer, lastPointer;
		static bool held, wasHeld;
		static Touch[] currentTouches = new Touch[0];
		static readonly HashSet<string> keys = new HashSet<string>();

		internal static void Advance()
		{
			lastPointer = pointer;
			wasHeld = held;
			pointer = nextPointer;
			held = nextHeld;
			currentTouches = nextTouches;
			nextTouches = new Touch[0];
			keys.Clear();
			keys.UnionWith(nextKeys);
			nextKeys.Clear();
		}

		internal static void Reset()
		{
			nextPointer = pointer = lastPointer = Vector2.zero;
			nextHeld = held = wasHeld = false;
			nextTouches = currentTouches = new Touch[0];
			nextKeys.Clear();
			keys.Clear();
		}

		public static Vector3 mousePosition
		{
			get { return pointer; }
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && held && !wasHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !held && wasHeld;
		}

		public static Touch[] touches
		{
			get { return (Touch[])currentTouches.Clone(); }
		}

		public static int touchCount
		{
			get { return currentTouches.Length; }
		}

		public static bool GetKeyDown(string name)
		{
			return keys.Contains(name.ToLowerInvariant());
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return GetKeyDown(key.ToString());
		}

		// "Mouse X" and "Mouse Y": the pointer's movement this frame, in pixels
		public static float GetAxis(string axisName)
		{
			var delta = pointer - lastPointer;
			// Other axis names give 0 here, whereas Unity throws for an axis that is not set up.
			return axisName == "Mouse X" ? delta.x : axisName == "Mouse Y" ? delta.y : 0f;
		}
	}
}
