// Stand-in for the Unity engine: Random (seeded; Simulation.Reset reseeds it with 0)
namespace UnityEngine {
	public sealed class Random {
		static System.Random rng = new System.Random(0);

		public static int seed { set { rng = new System.Random(value); } }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
}
