namespace Cyriren.Legacy.Random
{
    public static class RandomGenerator
    {
        private static readonly System.Random Random = new System.Random();

        /// <summary>Inteiro aleatório entre minValue e maxValue, os dois inclusive.</summary>
        public static int NextInt32(int minValue, int maxValue)
        {
            lock (Random) return Random.Next(minValue, maxValue + 1);
        }

        /// <summary>Número aleatório maior ou igual a 0 e menor que 1.</summary>
        public static double NextDouble()
        {
            lock (Random) return Random.NextDouble();
        }
    }
}
