namespace Cyriren.Helpers
{
    public static class TruncateHelper
    {
        /// <summary>Corta (sem arredondar) o valor em 2 casas decimais: 1,239 vira 1,23.</summary>
        public static decimal Truncate(this decimal value) => decimal.Truncate(value * 100) / 100;
    }
}
