// Stand-in for Unity's engine (UnityEngine): immediate-mode GUI buttons answer the pointer; labels and gizmos draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style;
			if (!styles.TryGetValue(styleName, out style))
			{
				styles[styleName] = style = new GUIStyle();
			}
			return style;
		}
	}

	public static class GUI
	{
		static readonly HashSet<Rect> repeatedThisCall = new HashSet<Rect>();

		public static GUISkin skin = new GUISkin();

		internal static void BeginCall()
		{
			repeatedThisCall.Clear();
		}

		internal static void Reset()
		{
			skin = new GUISkin();
			repeatedThisCall.Clear();
		}

		// GUI rects count y from the top of the screen
		static bool PointerIn(Rect position)
		{
			var pointer = Input.mousePosition;
			return position.Contains(new Vector2(pointer.x, Screen.height - pointer.y));
		}

		/// <summary>
		/// Here the button reports the frame the left button goes down over it. Unity's GUI.Button
		/// reports when the mouse is released over it.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			return Input.GetMouseButtonDown(0) && PointerIn(position);
		}

		// True while held there, once per OnGUI call
		public static bool RepeatButton(Rect position, string text)
		{
			return Input.GetMouseButton(0) && PointerIn(position) && repeatedThisCall.Add(position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}
}
