using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    static class StreamExtensions
    {
        #region Synchron
        public static bool RegexMatch(this StreamReader reader, string searchPattern)
        {
            Guard.ArgumentNotNullOrEmpty(searchPattern, nameof(searchPattern));
            return Regex.IsMatch(reader.ReadToEnd(), searchPattern, RegexOptions.Compiled);
        }

        public static bool RegexMatch(this StreamReader reader, List<string> searchPatterns)
        {
            Guard.ArgumentNotNullOrEmpty(searchPatterns, nameof(searchPatterns));
            var text = reader.ReadToEnd();
            foreach (var searchPattern in searchPatterns)
            {
                if (Regex.IsMatch(text, searchPattern, RegexOptions.Compiled)) return true;
            }
            return false;
        }

        public static string RegexReplace(this StreamReader reader, string searchPattern, string replaceText)
        {
            Guard.ArgumentNotNullOrEmpty(searchPattern, nameof(searchPattern));
            return Regex.Replace(reader.ReadToEnd(), searchPattern, replaceText, RegexOptions.Compiled);
        }

        public static String RegexReplace(this StreamReader reader, SortedDictionary<string, string> searchPatternReplaceText)
        {
            Guard.ArgumentNotNullOrEmpty(searchPatternReplaceText, nameof(searchPatternReplaceText));
            var textToReplace = reader.ReadToEnd();
            foreach (var searchPattern in searchPatternReplaceText.Keys)
            {
                textToReplace = Regex.Replace(textToReplace, searchPattern, searchPatternReplaceText[searchPattern], RegexOptions.Compiled);
            }
            return textToReplace;
        }

        public static byte[] ToByteArray(this System.IO.Stream input)
        {
            using (var ms = new MemoryStream())
            {
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }

        #endregion

        #region Asynchron
        public static async Task<bool> RegexMatchAsync(this StreamReader reader, string searchPattern)
        {
            Guard.ArgumentNotNullOrEmpty(searchPattern, nameof(searchPattern));
            return Regex.IsMatch(await reader.ReadToEndAsync().ConfigureAwait(false), searchPattern, RegexOptions.Compiled);
        }

        public static async Task<bool> RegexMatchAsync(this StreamReader reader, List<string> searchPatterns)
        {
            Guard.ArgumentNotNullOrEmpty(searchPatterns, nameof(searchPatterns));
            var text = await reader.ReadToEndAsync().ConfigureAwait(false);
            foreach (var searchPattern in searchPatterns)
            {
                if (Regex.IsMatch(text, searchPattern, RegexOptions.Compiled)) return true;
            }
            return false;
        }

        public static async Task<string> RegexReplaceAsync(this StreamReader reader, string searchPattern, string replaceText)
        {
            Guard.ArgumentNotNullOrEmpty(searchPattern, nameof(searchPattern));
            return Regex.Replace(await reader.ReadToEndAsync().ConfigureAwait(false), searchPattern, replaceText, RegexOptions.Compiled);
        }

        public static async Task<String> RegexReplaceAsync(this StreamReader reader, SortedDictionary<string, string> searchPatternReplaceText)
        {
            Guard.ArgumentNotNullOrEmpty(searchPatternReplaceText, nameof(searchPatternReplaceText));
            var textToReplace = await reader.ReadToEndAsync().ConfigureAwait(false);
            foreach (var searchPattern in searchPatternReplaceText.Keys)
            {
                textToReplace = Regex.Replace(textToReplace, searchPattern, searchPatternReplaceText[searchPattern], RegexOptions.Compiled);
            }
            return textToReplace;
        }

        public static async Task<byte[]> ToByteArrayAsync(this System.IO.Stream input)
        {
            using (var ms = new MemoryStream())
            {
                await input.CopyToAsync(ms).ConfigureAwait(false);
                return ms.ToArray();
            }
        }

        #endregion
    }
}
