using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    public static class MedianExtensions
    {
        /// <summary>
        /// Middle value of the sequence; with an even count the mean of the two middle values
        /// (rounded down). An empty sequence gives 0.
        /// </summary>
        public static long GetMedian(this IEnumerable<long> source)
        {
            var sorted = source.OrderBy(v => v).ToList();
            if (sorted.Count == 0)
                return 0;
            var middle = sorted.Count / 2;
            return sorted.Count % 2 == 1 ? sorted[middle] : (sorted[middle - 1] + sorted[middle]) / 2;
        }

        public static int GetMedian(this IEnumerable<int> source)
        {
            return (int)source.Select(v => (long)v).GetMedian();
        }
    }
}
