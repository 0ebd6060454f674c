// Stand-in for Unity's engine (UnityEngine): Application (levels, data folders, quitting, screenshots) and Screen.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer,
		IPhonePlayer
	}

	public class AsyncOperation : YieldInstruction
	{
		internal readonly int level;

		internal AsyncOperation(int level)
		{
			this.level = level;
		}

		public bool allowSceneActivation = true;
		internal bool isDone;

		public float progress
		{
			// Reads 0.9 from the start until the load is done, unlike Unity, where progress climbs
			// from 0.
			get { return isDone ? 1f : 0.9f; }
		}
	}

	public static class Application
	{
		static AsyncOperation pendingLoad;

		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get; private set; }
		public static string persistentDataPath { get; internal set; }
		public static string dataPath { get; internal set; }

		internal static void Reset()
		{
			pendingLoad = null;
			loadedLevel = -1;
			loadedLevelName = string.Empty;
			platform = RuntimePlatform.LinuxPlayer;
			persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-stand-in", "persistent");
			dataPath = Path.Combine(Path.GetTempPath(), "unity-stand-in", "data");
		}

		static Application()
		{
			Reset();
		}

		internal static void SetLoadedLevel(int index)
		{
			loadedLevel = index;
			loadedLevelName = Host.levels[index].Key;
		}

		static int IndexOf(string name)
		{
			return Host.levels.FindIndex(level => level.Key == name);
		}

		public static void LoadLevel(int index)
		{
			LoadLevelAsync(index);
		}

		public static void LoadLevel(string name)
		{
			LoadLevelAsync(name);
		}

		// Null for a level that is not in the build; the level loads at the end of a frame that allows it
		public static AsyncOperation LoadLevelAsync(int index)
		{
			if (index < 0 || index >= Host.levels.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it is not in the build");
				return null;
			}
			pendingLoad = new AsyncOperation(index);
			return pendingLoad;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			if (IndexOf(name) < 0)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the build");
				return null;
			}
			return LoadLevelAsync(IndexOf(name));
		}

		internal static void LoadPendingLevel()
		{
			if (pendingLoad == null || !pendingLoad.allowSceneActivation)
			{
				return;
			}
			var load = pendingLoad;
			pendingLoad = null;
			World.LoadLevel(load.level, true);
			load.isDone = true;
		}

		public static void Quit()
		{
			// Only sets a flag for the host, whereas Unity's Quit ends the player.
			Host.QuitRequested = true;
		}

		// Writes a blank PNG the size of the screen times superSize
		public static void CaptureScreenshot(string filename, int superSize = 1)
		{
			int width = Screen.width * Math.Max(1, superSize), height = Screen.height * Math.Max(1, superSize);
			var pixels = new MemoryStream();
			using (var zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
			{
				var row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++)
				{
					zlib.Write(row, 0, row.Length);
				}
			}
			using (var file = File.Create(filename))
			{
				file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				var header = new MemoryStream();
				WriteInt(header, width);
				WriteInt(header, height);
				header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
				WriteChunk(file, "IHDR", header.ToArray());
				WriteChunk(file, "IDAT", pixels.ToArray());
				WriteChunk(file, "IEND", new byte[0]);
			}
		}

		static void WriteInt(Stream stream, int value)
		{
			stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
		}

		static void WriteChunk(Stream stream, string type, byte[] data)
		{
			var typed = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++)
			{
				typed[i] = (byte)type[i];
			}
			data.CopyTo(typed, 4);
			uint crc = 0xFFFFFFFF;
			foreach (var b in typed)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			WriteInt(stream, data.Length);
			stream.Write(typed, 0, typed.Length);
			WriteInt(stream, (int)~crc);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 unless the host sets it; in Unity these report the actual screen
		/// size.
		/// </summary>
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
