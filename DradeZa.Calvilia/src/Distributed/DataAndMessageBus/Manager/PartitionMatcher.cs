namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    internal sealed class PartitionMatcher
    {
        /// <summary>
        /// The same partition list is both the patterns and the input, so a non-empty list whose
        /// entries match themselves returns true and an empty one returns false. Each call compiles
        /// fresh regexes, and an invalid pattern throws.
        /// </summary>
        public bool MatchPublicationWithLocalPartitions(IEnumerable<string> partitions)
        {
            var basePartitions = partitions.Select(onePattern => new Regex(onePattern, RegexOptions.Compiled))
                                           .ToList();
            return partitions.Any(
                remotePartition =>
                    basePartitions.Any(onePartition => onePartition.IsMatch(remotePartition)));
        }
    }
}
