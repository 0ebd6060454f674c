// Stand-in for Unity's engine (UnityEngine): Debug writes to the console and to Host.Log.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string line)
		{
			Console.WriteLine(line);
			Host.Log.Add(line);
		}

		public static void Log(object message)
		{
			Write(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Write("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Write("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Write("Exception: " + exception);
		}

		// Pauses the editor: there is none here
		public static void Break()
		{
		}
	}
}
