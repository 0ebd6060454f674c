// Stand-in for Unity's engine (UnityEngine): Time, advanced by the host one frame at a time.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Not smoothed here. Unity's value is a smoothed deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
