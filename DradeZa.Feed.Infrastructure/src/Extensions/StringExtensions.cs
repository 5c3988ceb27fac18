using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Converts a string into a directory name be removing invalid path chars.
        /// </summary>
        /// <param name="s">the string value being turned into a directory name.</param>
        /// <returns>a valid windows directory name</returns>
        public static string AsDirectoryName(this string s)
        {
            // Spaces are removed too, for example "My Event" becomes "MyEvent". A null input
            // throws when the result is built.
            return new string(CleanUpPath(s).ToArray());
        }

        private static IEnumerable<char> CleanUpPath(string dirtyPathName)
        {
            // Only path characters are filtered; characters that are invalid only in file names
            // are kept.
            var invalidChars = Path.GetInvalidPathChars().Concat(new []{' '}).ToArray();
            foreach (var c in dirtyPathName)
            {
                if (!invalidChars.Contains(c))
                {
                    yield return c;
                }
            }
        }

        /// <summary>
        /// Matches only the leading run of letters, digits and dots, which ends at the comma before
        /// the version.
        /// </summary>
        private static System.Text.RegularExpressions.Regex _assemblyNameRegex = new System.Text.RegularExpressions.Regex(@"^[a-zA-Z0-9.]+");

        /// <summary>
        /// Extracts the assembly name (e.g. Feed.Backends.Native) from an assembly full name (e.g. Feed.Backends.Native, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null)
        /// </summary>
        /// <param name="assemblyFullName">the assembly full name</param>
        /// <returns>the extracted assembly name</returns>
        public static string ExtractAssemblyName(this string assemblyFullName)
        {
            var namePatternMatch = _assemblyNameRegex.Match(assemblyFullName);

            if (!namePatternMatch.Success)
            {
                // Reached when the string starts with another character; a null input throws
                // instead.
                return null;
            }

            return namePatternMatch.Value;
        }


        /// <summary>
        /// Extracts nad compares the assembly names.
        /// </summary>
        /// <param name="assemblyFullName1">first assembly</param>
        /// <param name="assemblyFullName2">second assembly</param>
        /// <returns>true if equal, otherwise false.</returns>
        public static bool AssemblyNameEquals(this string assemblyFullName1, string assemblyFullName2)
        {
            var name1 = ExtractAssemblyName(assemblyFullName1);
            var name2 = ExtractAssemblyName(assemblyFullName2);

            if (name1 == null || name2 == null)
            {
                return false;
            }

            // The comparison ignores case, so versions and case differences do not matter.
            return name1.Equals(name2, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Replaces the provided pattern with the provided replacement. If <see cref="source"/> is null, empty, whitespace or null or empty <see cref="templateWildcard"/>
        /// it will be returned unmodified.
        /// </summary>
        /// <param name="source">the source where the template wildcard should be replaced.</param>
        /// <param name="templateWildcard">the template wildcard. It can be any string i.e. {TEMPLATE} but there is always an recommendation to assume that it is in a double curly/goatee bracket i.e {{TEMPLATE}}</param>
        /// <param name="replacement">the replacement for the template wildcard.</param>
        /// <returns>the new string that has replaced the template wildcard with the provided replacement.</returns>
        public static string ReplaceTemplateWildcard(this string source, string templateWildcard, string replacement)
        {
            // Whitespace-only source is replaced like any other text, despite the summary; a null
            // replacement removes the wildcard.
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            if (string.IsNullOrEmpty(templateWildcard))
            {
                return source;
            }

            return source.Replace(templateWildcard, replacement);
        }

        /// <summary>
        /// Replaces the template wild card containment in the specified source with underlying properties of <see cref="IEventContext"/>
        /// </summary>
        /// <param name="source">the source where the template wildcard should be replaced.</param>
        /// <param name="eventContext">the <see cref="IEventContext"/> that provides the data for the template wildcard. </param>
        public static string ReplaceTemplateWildcards(this string source, IEventContext eventContext)
        {
            // Every context part except Venue must be non-null or the call throws. A missing venue
            // makes {{VENUE}} an empty string.
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }
            // Placeholders can be chained together. Replace placeholder only when available.
            return source
                ?.Replace("{{ENV}}", eventContext.Staging.Code)
                .Replace("{{SPORT}}", eventContext.Sport.Code)
                .Replace("{{DISCIPLINE}}", eventContext.Discipline.Code)
                .Replace("{{EVENT}}", eventContext.Event.Code)
                .Replace("{{VENUE}}", eventContext.Venue?.Code ?? "");
        }
    }


}
