/*
 * Decides whether a publication's partitions meet the local partitions, where either side may use
 * POSIX-style wildcards. Local patterns are turned into anchored regexes once, in the constructor.
 * A remote name that contains wildcard characters is converted on each call and tested against the
 * local pattern strings, while a plain remote name is tested against the local regexes.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using DradeZa.Calvilia.Base.Utility;

    internal sealed class PartitionMatcher
    {
        /// <summary>
        /// Both placeholders exclude ?, *, comma, [ and ], so a wildcard never matches across those
        /// characters.
        /// </summary>
        private const string DOT_NET_SINGLE_CHAR_PLACEHOLDER = @"[^?*,[\]]";
        private const string DOT_NET_MULTI_CHAR_PLACEHOLDER = @"[^?*,[\]]*";

        private readonly IList<string> _originalPartitions;

        private readonly IList<Regex> _partitionsExpressions;

        private static readonly Regex _posixSingleCharPlaceholderExpression = new Regex(@"(?<!\[\^)\?", RegexOptions.Compiled);
        private static readonly Regex _posixMultiCharPlaceholderExpression = new Regex(@"(?<!\[\^\?)\*", RegexOptions.Compiled);

        private static readonly Regex _posixAnyPlaceholderExpression = new Regex(@"\*|\?|,|\[|\]", RegexOptions.Compiled);

        public PartitionMatcher(IEnumerable<string> partitionPosixPatterns)
        {
            // An empty or missing input becomes the single default partition, the empty string.
            _originalPartitions = partitionPosixPatterns?.ToList();

            if (_originalPartitions == null || _originalPartitions.Count == 0)
            {
                _originalPartitions = new List<string> { string.Empty };
            }
            else
            {
                _originalPartitions = new List<string>(partitionPosixPatterns);
            }

            _partitionsExpressions = _originalPartitions
                .Select(TransformPosixToDotNetPattern)
                .Select((onePattern) => new Regex(onePattern, RegexOptions.Compiled))
                .ToList();
        }

        /// <summary>
        /// Example: "a*" keeps "a" as an escaped literal, gains the multi-character placeholder and
        /// becomes ^a[^?*,[\]]*$, which matches "abc" but not "a,b". The lookbehind in the ? rule
        /// skips the ? that follows [^ inside that inserted class.
        /// </summary>
        private static string TransformPosixToDotNetPattern(string posixPattern)
        {
            string partitionPattern = Regex.Replace(posixPattern, @"[^*?\[\]]+", (literal) => Regex.Escape(literal.Value));
            partitionPattern = _posixMultiCharPlaceholderExpression.Replace(partitionPattern, DOT_NET_MULTI_CHAR_PLACEHOLDER);
            partitionPattern = _posixSingleCharPlaceholderExpression.Replace(partitionPattern, DOT_NET_SINGLE_CHAR_PLACEHOLDER);
            // The pattern is anchored so the whole partition name must match, not only part of it.
            // Other regex metacharacters, such as a dot, are escaped and match only themselves;
            // [ and ] still enclose a character class.
            partitionPattern = string.Concat("^", partitionPattern, "$");
            return partitionPattern;
        }

        public bool MatchPublicationWithLocalPartitions(IEnumerable<string> partitions)
        {
            int virtualPartitionCount = 0;
            bool matched = false;

            foreach (string remotePartition in partitions)
            {
                if (IsVirtualPartition(remotePartition))
                {
                    virtualPartitionCount++;
                    string transformPartition = TransformPosixToDotNetPattern(remotePartition);
                    // A remote pattern is tested against the raw local strings, not against the
                    // local regexes.
                    matched = _originalPartitions.Any((onePartition) => Regex.IsMatch(onePartition, transformPartition));

                    if (matched)
                    {
                        break;
                    }

                    continue;
                }

                if (_partitionsExpressions.Any((onePartition) => onePartition.IsMatch(remotePartition)))
                {
                    matched = true;
                    break;
                }
            }

            // Reached when nothing matched and every remote name had wildcards, including an empty
            // remote list; the publication then matches if a local pattern accepts the empty
            // default partition. Example: no remote names and the local default "" give ^$, which
            // matches "", so the result is true.
            if (!matched && virtualPartitionCount == partitions.Count())
            {
                if (_partitionsExpressions.Any((onePartition) => onePartition.IsMatch(string.Empty)))
                {
                    matched = true;
                }
            }

            return matched;
        }

        /// <summary>
        /// A name counts as a pattern if it contains *, ?, a comma, [ or ].
        /// </summary>
        private static bool IsVirtualPartition(string partitionName)
        {
            return _posixAnyPlaceholderExpression.IsMatch(partitionName);
        }
    }
}
