// Stand-in for the Unity engine: the global random number generator.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		// max is left out; when max < min the result lies in (max, min]
		public static int Range(int min, int max) =>
			max > min ? rng.Next(min, max) : min == max ? min : min - rng.Next(0, min - max);

		public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
	}
}
