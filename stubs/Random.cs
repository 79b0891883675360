// Stand-in for the engine's Random, written from the game's callers.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		// Makes a run repeatable.
		public static void InitState(int seed) => rng = new System.Random(seed);
		// max exclusive
		public static int Range(int minInclusive, int maxExclusive) => minInclusive >= maxExclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
		// max inclusive
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
	}
}
