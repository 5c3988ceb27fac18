namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    internal sealed class PartitionMatcher
    {
        private readonly IEnumerable<string> localPartitions;

        public PartitionMatcher(IEnumerable<string> localPartitions)
        {
            this.localPartitions = localPartitions;
        }

        /// <summary>
        /// The local partitions are the patterns and the publication's partitions the input, so a
        /// publication matches when one of its partitions matches a local pattern, and an empty
        /// list returns false. Each call compiles fresh regexes, and an invalid pattern throws.
        /// </summary>
        public bool MatchPublicationWithLocalPartitions(IEnumerable<string> partitions)
        {
            var basePartitions = localPartitions.Select(onePattern => new Regex(onePattern, RegexOptions.Compiled))
                                           .ToList();
            return partitions.Any(
                remotePartition =>
                    basePartitions.Any(onePartition => onePartition.IsMatch(remotePartition)));
        }
    }
}
