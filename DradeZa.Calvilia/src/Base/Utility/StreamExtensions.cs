using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using JetBrains.Annotations;

namespace DradeZa.Calvilia.Base.Utility
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class StreamExtensions
    {
        public static bool RegexMatch(this StreamReader reader, string searchPattern)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
                if (Regex.IsMatch(line, searchPattern))
                    return true;
            return false;
        }


        [UsedImplicitly]
        public static async Task<bool> RegexMatchAsync(this StreamReader reader, string searchPattern)
        {
            string line;
            while ((line = await reader.ReadLineAsync().ConfigureAwait(false)) != null)
                if (Regex.IsMatch(line, searchPattern))
                    return true;
            return false;
        }



        public static bool RegexMatch(this StreamReader reader, List<string> searchPatterns)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
                foreach (string searchPattern in searchPatterns)
                    if (Regex.IsMatch(line, searchPattern))
                        return true;

            return false;
        }


        [UsedImplicitly]
        public static async Task<bool> RegexMatchAsync(this StreamReader reader, List<string> searchPatterns)
        {
            string line;
            while ((line = await reader.ReadLineAsync().ConfigureAwait(false)) != null)
                foreach (string searchPattern in searchPatterns)
                    if (Regex.IsMatch(line, searchPattern))
                        return true;

            return false;
        }




        [UsedImplicitly]
        public static string RegexReplace(this StreamReader reader, string searchPattern, string replaceText)
        {
            string contents = reader.ReadToEnd();
            return Regex.Replace(contents, searchPattern, replaceText);
        }


        [UsedImplicitly]
        public static async Task<string> RegexReplaceAsync(this StreamReader reader, string searchPattern, string replaceText)
        {
            string contents = await reader.ReadToEndAsync().ConfigureAwait(false);
            return Regex.Replace(contents, searchPattern, replaceText);
        }



        public static string RegexReplace(this StreamReader reader, SortedDictionary<string, string> searchPatternReplaceText)
        {
            string contents = reader.ReadToEnd();

            foreach (var kvp in searchPatternReplaceText)
                contents = Regex.Replace(contents, kvp.Key, kvp.Value);

            return contents;
        }


        public static async Task<string> RegexReplaceAsync(this StreamReader reader, SortedDictionary<string, string> searchPatternReplaceText)
        {
            string contents = await reader.ReadToEndAsync().ConfigureAwait(false);

            foreach (var kvp in searchPatternReplaceText)
                contents = Regex.Replace(contents, kvp.Key, kvp.Value);

            return contents;
        }



        public static byte[] ToByteArray(this Stream input)
        { 
            using (var ms = new MemoryStream())
            { 
                input.CopyTo(ms);
                return ms.ToArray(); 
            }
        }


        public static async Task<byte[]> ToByteArrayAsync(this Stream input)
        { 
            using (var ms = new MemoryStream())
            { 
                await input.CopyToAsync(ms).ConfigureAwait(false);
                return ms.ToArray(); 
            }
        }
    }
}
