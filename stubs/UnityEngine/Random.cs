// Stands in for the Unity engine's Random (Unity 4 API: setting seed re-seeds the generator; the host may seed it).
namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random sGenerator = new System.Random(System.Environment.TickCount);

		public static int seed
		{
			set { sGenerator = new System.Random(value); }
		}

		// 0..1, both ends included.
		public static float value { get { return sGenerator.Next(0, 0x1000001) / (float)0x1000000; } }

		// min..max, both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min..max-1; min when the two are equal; when max < min, max+1..min.
		public static int Range(int min, int max)
		{
			if (min < max) return min + sGenerator.Next(max - min);
			if (min > max) return min - sGenerator.Next(min - max);
			return min;
		}
	}
}
