// Stand-in for Unity's engine (UnityEngine): Random, written for the scripts under src/.
using System;

namespace UnityEngine
{
	/// <summary>
	/// One shared System.Random backs every call. InitState reseeds it, so a seed repeats its
	/// sequence here, though not with Unity's numbers.
	/// </summary>
	public static class Random
	{
		static System.Random s_random = new System.Random();

		public static void InitState(int seed)
		{
			s_random = new System.Random(seed);
		}

		// [0, 1], both ends included.
		public static float value { get { return s_random.Next(0, 0x1000001) / 16777216f; } }

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return s_random.Next(min, max);
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f)
					{
						return p;
					}
				}
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f)
					{
						return p;
					}
				}
			}
		}
	}
}
