namespace Shooting
{
    /// <summary>
    /// The game's one random source. A stage seeds it when it starts, so a replay that starts with
    /// the same seed plays the same.
    /// </summary>
    public static class Ran
    {
        private static System.Random Source = new System.Random(0);

        public static void Seed(int seed)
        {
            Source = new System.Random(seed);
        }

        /// <summary>0 to max, max left out.</summary>
        public static int Next(float max)
        {
            return (int)(Source.NextDouble() * max);
        }

        /// <summary>min to max, max left out.</summary>
        public static float Next(float min, float max)
        {
            return min + (float)Source.NextDouble() * (max - min);
        }

        /// <summary>0 to 1.</summary>
        public static float NextSingle()
        {
            return (float)Source.NextDouble();
        }

        /// <summary>-1 to 1.</summary>
        public static float NextPMDouble()
        {
            return (float)(Source.NextDouble() * 2 - 1);
        }
    }
}
