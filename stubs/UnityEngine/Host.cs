// Stand-in for Unity's engine (UnityEngine): the host side. Not a Unity API: the example and the tests play the
// engine's part through it (levels in build order, frames, pointer, touches, keys, screen, data folders).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();

		// Every line that Debug wrote since the last Reset
		public static readonly List<string> Log = new List<string>();

		public static bool QuitRequested { get; internal set; }

		// Empties the whole world and puts time, input, screen and levels back to their start
		public static void Reset()
		{
			World.Clear();
			levels.Clear();
			Log.Clear();
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Screen.width = 1024;
			Screen.height = 768;
			Application.Reset();
			Random.InitState(1);
		}

		// Adds a level in build order; build makes its objects, as a scene file would hold them
		public static void RegisterLevel(string name, Action build)
		{
			levels.Add(new KeyValuePair<string, Action>(name, build));
		}

		// Starts the game at a level, as the engine does on launch
		public static void Launch(int level = 0)
		{
			World.LoadLevel(level, false);
		}

		public static void Step(float deltaTime = 1f / 60f)
		{
			World.Frame(deltaTime);
		}

		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0; t < seconds - deltaTime / 2; t += deltaTime)
			{
				Step(deltaTime);
			}
		}

		// The pointer (mouse or a finger standing in for it) from the next frame on: screen position and whether it is held
		public static void SetPointer(Vector2 position, bool held)
		{
			Input.nextPointer = position;
			Input.nextHeld = held;
		}

		// The touches of the next frame only
		public static void SetTouches(params Touch[] touches)
		{
			Input.nextTouches = touches;
		}

		// A key pressed in the next frame only, by name ("r", "escape") or KeyCode
		public static void PressKey(string name)
		{
			Input.nextKeys.Add(name.ToLowerInvariant());
		}

		public static void PressKey(KeyCode key)
		{
			PressKey(key.ToString());
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetDataFolders(string persistentDataPath, string dataPath)
		{
			Directory.CreateDirectory(persistentDataPath);
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = persistentDataPath;
			Application.dataPath = dataPath;
		}
	}
}
