/*
 * Chunk for .NET Framework (Enumerable.Chunk exists only from .NET 6): splits a sequence into lists of at most
 * the given size, in order.
 */
namespace Cyriren.Helpers
{
    using System.Collections.Generic;

    public static class EnumerableHelper
    {
        public static IEnumerable<List<T>> Chunk<T>(this IEnumerable<T> source, int size)
        {
            var chunk = new List<T>(size);
            foreach (var item in source)
            {
                chunk.Add(item);
                if (chunk.Count < size)
                    continue;

                yield return chunk;
                chunk = new List<T>(size);
            }

            if (chunk.Count > 0)
                yield return chunk;
        }
    }
}
