/*
 * Filters topic property descriptions by a regular expression on their property names, either as a
 * flat sequence or as a map from topic type to its properties.
 */
using System.Text.RegularExpressions;

using EnsureThat;

using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.External
{
    public static class TopicPropertiesExtensions
    {
        public static IEnumerable<ITopicPropertyInfo> Find(
            this IEnumerable<ITopicPropertyInfo> properties, Regex regex)
        {
            Ensure.That(regex, nameof(regex)).IsNotNull();
            // IsMatch finds the pattern anywhere in the name unless it is anchored. A null
            // sequence gives null, and the filter runs lazily.
            return properties?.Where(p => regex.IsMatch(p.PropertyInfo.Name));
        }

        public static IDictionary<Type, IEnumerable<ITopicPropertyInfo>> Find(
            this IDictionary<Type, IEnumerable<ITopicPropertyInfo>> dictionary, Regex regex)
        {
            Ensure.That(regex, nameof(regex)).IsNotNull();
            // A null dictionary yields null. Each type's matches are stored with ToList, so the
            // Any check below does not run the regex again.
            var topicDictionaries = dictionary?.Keys.ToDictionary(topicType => topicType,
                topicType => dictionary[topicType].Find(regex).ToList());
            // Types with no matching property are dropped. Example: type A with two matches and
            // type B with none give a map holding only A.
            return topicDictionaries?.Where(p => p.Value.Any())
                .ToDictionary(p => p.Key, p => p.Value as IEnumerable<ITopicPropertyInfo>);
        }
    }
}
