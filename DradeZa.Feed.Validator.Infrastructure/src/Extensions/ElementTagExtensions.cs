/*
 * Helpers for reading tags on XMI elements: find a tag by name, split its value into tokens, and
 * test whether a tag configuration shares any token with those values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZa.Feed.Validator.Infrastructure.Model.Xmi;
using static DradeZa.Feed.Validator.Infrastructure.Extensions.ValidationConfigurationMergeExtensions;

namespace DradeZa.Feed.Validator.Infrastructure.Extensions
{
    public static class ElementTagExtensions
    {
        public static XmiInfoTag GetTag(this IEnumerable<XmiInfoTag> elementTags, string name)
        {
            if (elementTags == null)
                return null;
            // Names match exactly, with case; SingleOrDefault throws InvalidOperationException if
            // two tags share the name.
            return elementTags.Where(p => p.Name == name).SingleOrDefault();
        }

        public static IEnumerable<string> GetTagValues(this XmiInfoTag elementTag)
        {
            if (elementTag == null)
                return null;

            var valuesString = elementTag.Value;

            // Splits on semicolon, comma, pipe or space, dropping empty entries and the token GEN
            // in any case, so "A; b|GEN" gives A and b; a null value gives null.
            return valuesString?.Split(new[] {';', ',', '|', ' '}, StringSplitOptions.RemoveEmptyEntries).Where(
                p => !p.Equals("GEN", StringComparison.OrdinalIgnoreCase));
        }

        public static bool HasIntersection(this IEnumerable<string> tagConfiguration, IEnumerable<string> tagValues)
        {
            if (tagConfiguration == null || tagValues == null)
            {
                return false;
            }

            var configurationTags = tagConfiguration.GetConfigurationTags();
            // Intersect uses default string equality, so matching here is case-sensitive.
            var intersect = configurationTags.Intersect(tagValues);

            return intersect.Any();
        }

        public static string[] GetConfigurationTags(this IEnumerable<string> tagConfiguration)
        {
            return tagConfiguration.Select(p => p).ToArray();
        }

        public static string GetDisplayString(this IEnumerable<string> list)
        {
            return "[" + string.Join(", ", list) + "]";
        }
    }
}
