// Stand-in for the Unity engine: Random (Range with Unity's bounds: int max exclusive, float max inclusive).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Rng = new System.Random();
		static int s_Seed;

		// Setting the seed makes the following draws repeatable (as in Unity).
		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		public static int Range(int min, int max)
		{
			if (min == max) return min;
			// max < min gives a value in (max, min], as Unity does
			return min < max ? s_Rng.Next(min, max) : min - s_Rng.Next(0, min - max);
		}

		public static float Range(float min, float max)
		{
			return (float)(min + (max - min) * (s_Rng.Next(0, 0x1000001) / (double)0x1000000));
		}
	}
}
