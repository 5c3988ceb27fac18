using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using Tracers.Common;

namespace DradeZa.Calvilia.Base.Utility
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class StringExtensions
    {
        #region byte[] getBytes / string getString methodsRegion

        public static byte[] GetBytes(this string str, Encoding encoding = null) =>
            (encoding == null)
                ? Encoding.UTF8.GetBytes(str)
                : encoding.GetBytes(str);


        public static byte[] GetBytes(this string str, int codePage) =>
            str.GetBytes(Encoding.GetEncoding(codePage));


        public static byte[] GetBytes(this string str, string encodingName) =>
            str.GetBytes(Encoding.GetEncoding(encodingName));



        public static string GetString(this byte[] bytes, Encoding encoding = null) =>
            (encoding == null)
                ? Encoding.UTF8.GetString(bytes)
                : encoding.GetString(bytes);


        public static string GetString(this byte[] bytes, int codePage) =>
            bytes.GetString(Encoding.GetEncoding(codePage));


        public static string GetString(this byte[] bytes, string encodingName) =>
            bytes.GetString(Encoding.GetEncoding(encodingName));

        #endregion



        #region file_names / escaped string / invalid character replacement / invalid filename character replacement methodsRegion

        public static IEnumerable<string> Lines(this string text)
        {
            using (var reader = new StringReader(text))
            {
                for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    yield return line;
            }
        }
        
        [PublicAPI]
        public static bool IsValidFileName(this string filename) => 
            0 < filename.Length && -1 == filename.IndexOfAny(Path.GetInvalidFileNameChars());



        [PublicAPI]
        public static string ToValidFileName(this string name, string replacementForInvalidChars = "_")
        {
            char[] invalidChars = Path.GetInvalidFileNameChars();
            foreach (char invalidChar in invalidChars)
                name = name.Replace(invalidChar.ToString(), replacementForInvalidChars);

            return name;
        }


        

        [PublicAPI, ExcludeFromCodeCoverage]
        public static bool IsValidPathName(this string pathName)
        {
            var result = 0 < pathName.Length && -1 == pathName.IndexOfAny(Path.GetInvalidPathChars()) &&
                          false == pathName.Split(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar).Contains("..");
            return result;
        }


        [PublicAPI, ExcludeFromCodeCoverage]
        public static string ToValidPathName(this string invalidPathName)
        {
            char[] invalidPathChars = Path.GetInvalidPathChars();
            foreach (char c in invalidPathChars)
                invalidPathName = invalidPathName.Replace(c.ToString(), "");

            Uri.TryCreate(invalidPathName, UriKind.RelativeOrAbsolute, out Uri uri);
            return uri.ToString();
        }


        [PublicAPI]
        public static string ToTitleCase(this string text, CultureInfo cultureInfo = null)
        {
            if (cultureInfo == null)
                cultureInfo = CultureInfo.CurrentCulture;

            return cultureInfo.TextInfo.ToTitleCase(text);
        }


        [ExcludeFromCodeCoverage]
        public static string CamelCaseToSentence(this string str) =>
            Regex.Replace(
                Regex.Replace(str, @"(\P{Ll})(\P{Ll}\p{Ll})", "$1 $2"),
                @"(\p{Ll})(\P{Ll})",
                "$1 $2");


        [UsedImplicitly, ExcludeFromCodeCoverage]
        public static string Left(this string text, int length)
        {
            if (length < 0)
                throw new ArgumentOutOfRangeException("length", length, "Length must be non-negative");
            if (length == 0 || text.Length == 0)
                return "";
            if (text.Length <= length)
                return text;
            return text.Substring(0, length);
        }


        [UsedImplicitly, ExcludeFromCodeCoverage]
        public static string Right(this string text, int length)
        {
            if (length < 0)
                throw new ArgumentOutOfRangeException("length", length, "Length is less than zero");
            return (length == 0 || text.Length == 0)
                ? ""
                : (text.Length > length)
                    ? text.Substring(text.Length - length)
                    : text;
        }


        [ExcludeFromCodeCoverage]
        public static string SubstringBeforeFirst(this string text, string searchFor, int startIndex = 0,
            StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            int index = text.IndexOf(searchFor, startIndex, stringComparison);
            return (0 <= index) ? text.Left(index) : text;
        }


        [ExcludeFromCodeCoverage]
        public static string SubstringBeforeFirst(this string text, string searchFor, int startIndex,
            int numberOfCharactersToExamine, StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            int index = text.IndexOf(searchFor, startIndex, numberOfCharactersToExamine, stringComparison);
            return (0 <= index) ? text.Left(index) : text;
        }


        [ExcludeFromCodeCoverage]
        public static string SubstringAfterFirst(this string text, string searchFor, int startIndex = 0,
            StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            int index = text.IndexOf(searchFor, startIndex, stringComparison);
            return 0 <= index ? text.Substring(index + searchFor.Length) : text;
        }


        [ExcludeFromCodeCoverage]
        public static string SubstringAfterFirst(this string text, string searchFor, int startIndex,
            int numberOfCharactersToExamine, StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            int index = text.IndexOf(searchFor, startIndex, numberOfCharactersToExamine, stringComparison);
            return 0 <= index ? text.Substring(index + searchFor.Length) : text;
        }


        [ExcludeFromCodeCoverage]
        public static string SubstringBeforeLast(this string text, string searchFor, int? startIndex = null,
            StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            int index = startIndex.HasValue
                ? text.LastIndexOf(searchFor, startIndex.Value, stringComparison)
                : text.LastIndexOf(searchFor, stringComparison);
            return index >= 0 ? text.Left(index) : text;
        }


        [ExcludeFromCodeCoverage]
        public static string SubstringBeforeLast(this string text, string searchFor, int? startIndex,
            int numberOfCharactersToExamine, StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            int index = startIndex.HasValue
                ? text.LastIndexOf(searchFor, startIndex.Value, numberOfCharactersToExamine, stringComparison)
                : text.LastIndexOf(searchFor, stringComparison);
            return index >= 0 ? text.Left(index) : text;
        }


        [ExcludeFromCodeCoverage]
        public static string SubstringAfterLast(this string text, string searchFor, int? startIndex = null,
            StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            int index = startIndex.HasValue
                ? text.LastIndexOf(searchFor, startIndex.Value, stringComparison)
                : text.LastIndexOf(searchFor, stringComparison);
            return index >= 0 ? text.Substring(index + searchFor.Length) : text;
        }


        [ExcludeFromCodeCoverage]
        public static string SubstringAfterLast(this string text, string searchFor, int? startIndex,
            int numberOfCharactersToExamine, StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            int index = startIndex.HasValue
                ? text.LastIndexOf(searchFor, startIndex.Value, numberOfCharactersToExamine, stringComparison)
                : text.LastIndexOf(searchFor, stringComparison);
            return index >= 0 ? text.Substring(index + searchFor.Length) : text;
        }


        [ExcludeFromCodeCoverage]
        public static Tuple<string, string> SubstringBeforeAfterFirst(this string text, string searchFor, int startIndex = 0,
            StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return new Tuple<string, string>(text, "");

            int index = text.IndexOf(searchFor, startIndex, stringComparison);
            return 0 <= index ? new Tuple<string, string>(text.Left(index), text.Substring(index + searchFor.Length))
                : new Tuple<string, string>(text, "");
        }


        [ExcludeFromCodeCoverage]
        public static Tuple<string, string> SubstringBeforeAfterFirst(this string text, string searchFor, int startIndex,
            int numberOfCharactersToExamine, StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return new Tuple<string, string>(text, "");

            int index = text.IndexOf(searchFor, startIndex, numberOfCharactersToExamine, stringComparison);
            return 0 <= index ? new Tuple<string, string>(text.Left(index), text.Substring(index + searchFor.Length))
                : new Tuple<string, string>(text, "");
        }


        [ExcludeFromCodeCoverage]
        public static Tuple<string, string> SubstringBeforeAfterLast(this string text, string searchFor, int? startIndex = null,
            StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return new Tuple<string, string>(text, "");

            int index = startIndex.HasValue
                ? text.LastIndexOf(searchFor, startIndex.Value, stringComparison)
                : text.LastIndexOf(searchFor, stringComparison);
            return 0 <= index ? new Tuple<string, string>(text.Left(index), text.Substring(index + searchFor.Length))
                : new Tuple<string, string>(text, "");
        }


        [ExcludeFromCodeCoverage]
        public static Tuple<string, string> SubstringBeforeAfterLast(this string text, string searchFor, int? startIndex,
            int numberOfCharactersToExamine, StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(text))
                return new Tuple<string, string>(text, "");

            int index = startIndex.HasValue
                ? text.LastIndexOf(searchFor, startIndex.Value, numberOfCharactersToExamine, stringComparison)
                : text.LastIndexOf(searchFor, stringComparison);
            return 0 <= index ? new Tuple<string, string>(text.Left(index), text.Substring(index + searchFor.Length))
                : new Tuple<string, string>(text, "");
        }



        [ExcludeFromCodeCoverage]
        public static string RemoveDiacritics(this string s)
        {
            var stFormD = s.Normalize(NormalizationForm.FormD);
            var sb = new StringBuilder();

            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                if (uc != UnicodeCategory.NonSpacingMark)
                    sb.Append(stFormD[ich]);
            }

            return sb.ToString().Normalize(NormalizationForm.FormC);
        }


        [UsedImplicitly, ExcludeFromCodeCoverage]
        public static string RemoveEndChar(this string text, char ch)
        {
            while (text.Length > 0 && ch == text[text.Length-1])
                text = text.Left(text.Length-1);

            return text;
        }


        [PublicAPI]
        public static string Replace(this string source, string oldValue, string newValue,
            StringComparison comparisonType)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            if (string.IsNullOrEmpty(oldValue))
                throw new ArgumentNullException("oldValue");

            if (newValue == null)                        // empty string allowed (delete)
                throw new ArgumentNullException("newValue");

            StringBuilder returnValue = new StringBuilder();
            int index = 0;
            int previousIndex = 0;
            while (index < source.Length)
            {
                index = source.IndexOf(oldValue, previousIndex, comparisonType);
                if (0 <= index)
                {
                    returnValue.Append(source.Substring(previousIndex, index - previousIndex));
                    returnValue.Append(newValue);

                    previousIndex = index + oldValue.Length;
                    index = previousIndex;
                }
                else
                {
                    returnValue.Append(source.Substring(previousIndex));
                    return returnValue.ToString();
                }
            }

            return returnValue.ToString();
        }


        // same global IP addresses get exception 0x80072EFD: a connection with the server could not be established (Exception from HRESULT 0x80072EFD).
        // same host names (0x80072EE2) the request was timeout.
        [ExcludeFromCodeCoverage]
        public static bool IsLocalIpAddress(this string host)
        {
            try
            {
                var hostIPs = Dns.GetHostAddresses(host);
                var localIPs = Dns.GetHostAddresses(Dns.GetHostName());

                foreach (var oneHostIp in hostIPs)
                {
                    if (-1 != oneHostIp.ToString().IndexOf(":"))    // ":" indicates IPv6 - just ignore: not needed for testing.
                        continue;

                    if (IPAddress.IsLoopback(oneHostIp))
                        return true;

                    try
                    {
                        using (var oSocket = new System.Net.Sockets.Socket(
                            System.Net.Sockets.AddressFamily.InterNetwork,
                            System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Unspecified
                        ))
                        {
                            oSocket.Connect(oneHostIp, 1022);
                            var endPoint = oSocket.LocalEndPoint as System.Net.IPEndPoint;

                            if (null != endPoint && oneHostIp.Equals(endPoint.Address))
                                return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        return
                            ex.Message.Contains("This socket is already connected")
                            ||
                            ex.HResult == -2147013843   // This socket is already connected
                            ;
                    }
                }

                foreach (var localIp in localIPs)
                {
                    if (hostIPs.Contains(localIp))
                        return true;
                }

                return false;
            }
            catch
            {
                return host.Equals(Dns.GetHostName(), StringComparison.InvariantCultureIgnoreCase);
            }
        }


        [ExcludeFromCodeCoverage]
        public static bool IsValidIpv4Address(this string addr)
        {
            var isValidIp = false;

            try
            {
                if (addr == null)
                    throw new ArgumentNullException("addr");

                var octets = addr.Split('.');

                if (4 == octets.Length)
                {
                    if (IPAddress.TryParse(addr, out IPAddress ipAddress) && addr == ipAddress.ToString())
                    {
                        isValidIp = true;
                    }
                }
            }
            catch (Exception e)
            {
                DradeZa.Calvilia.Distributed.DataAndMessageBus.ClientLib.Renlarex.DataAndMessageBusClientConfigurationManager.Instance.ExceptionHandler.LogCatchAllExceptionIgnore(e); ;
                return false;
            }

            return isValidIp;
        }


        private static readonly Regex m_emailRegex = new Regex(@"^(?("")("".+?""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$");

        [PublicAPI, ExcludeFromCodeCoverage]
        public static bool IsValidEmail(this string strIn)
        {
            // Return true if strIn is in valid e-mail format.
            return m_emailRegex.IsMatch(strIn);
        }


        [ExcludeFromCodeCoverage, PublicAPI]
        public static long GetInt64HashCode(this string strText) =>
            DeterministicStringHash.ToHashCode(strText);

        #endregion






        #region EncodingNoDependencyWithJavaScript methodsRegion

        [ExcludeFromCodeCoverage, PublicAPI]
        public static string EncodeAsciiToBase64(this string toEncode) =>
            Convert.ToBase64String(Encoding.ASCII.GetBytes(toEncode));


        [ExcludeFromCodeCoverage, PublicAPI]
        public static string EncodeUTF8ToBase64(this string toEncode) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(toEncode));


        [ExcludeFromCodeCoverage, PublicAPI]
        public static string EncodeUnicodeToBase64(this string toEncode) =>
            Convert.ToBase64String(Encoding.Unicode.GetBytes(toEncode));



        [ExcludeFromCodeCoverage, PublicAPI]
        public static string DecodeAsciiFromBase64(this string encodedData) =>
            Encoding.ASCII.GetString(Convert.FromBase64String(encodedData));


        [ExcludeFromCodeCoverage, PublicAPI]
        public static string DecodeUTF8FromBase64(this string encodedData) =>
            Encoding.UTF8.GetString(Convert.FromBase64String(encodedData));


        [ExcludeFromCodeCoverage, PublicAPI]
        public static string DecodeUnicodeFromBase64(this string encodedData) =>
            Encoding.Unicode.GetString(Convert.FromBase64String(encodedData));

        #endregion




        #region WildcardMatching methodsRegion

        // see http://www.codeproject.com/Articles/11556/Converting-Wildcards-to-Regexes
        [ExcludeFromCodeCoverage]
        public static bool WildcardMatch(this string sourceString, string wildcardSearchPattern, bool caseSensitive = true)
        {
            Regex regex = caseSensitive
                ? _regexSearchPatternCache.GetOrAdd(
                    wildcardSearchPattern,
                    pattern => new Regex(string.Format("^{0}$", Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", "."))))
                : _regexSearchPatternIgnoreCaseCache.GetOrAdd(
                    wildcardSearchPattern,
                    pattern => new Regex(string.Format("^(?i:{0})$", Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", "."))));

            return regex.IsMatch(sourceString);
        }


        static readonly ConcurrentDictionary<string, Regex> _regexSearchPatternCache = new ConcurrentDictionary<string, Regex>();
        static readonly ConcurrentDictionary<string, Regex> _regexSearchPatternIgnoreCaseCache = new ConcurrentDictionary<string, Regex>();

        [ExcludeFromCodeCoverage, PublicAPI]
        public static bool IsWildcardPattern(this string sourceString) =>
            sourceString.IndexOfAny(new [] { '*', '?' }) != -1;


        #endregion








        #region Placeholder Matching Helpers methodsRegion

        [UsedImplicitly]
        [ExcludeFromCodeCoverage]
        public static string ReplacePlaceholders(this string sourceString, 
                                                 Dictionary<string,string> placeholderValue, 
                                                 string placeholderPrefix="{", 
                                                 string placeholderSuffix="}")
        // PlaceholderPrefix might be of two characters, so using string and not char.
        // example sourceString = "http://{host}:{port}/"; placeholderPrefix = "{";  placeholderSuffix = "}"
        // return the substituted string: "http://localhost:8080/"
        {
            return sourceString.ReplacePlaceholders(placeholder => placeholderValue[placeholder], placeholderPrefix, placeholderSuffix);
        }


        [UsedImplicitly]
        [ExcludeFromCodeCoverage]
        public static string ReplacePlaceholders(this string sourceString,
                                                 Func<string, string> getPlaceholderValue,
                                                 string placeholderPrefix="{",
                                                 string placeholderSuffix="}")
        // PlaceholderPrefix might be of two characters, so using string and not char.
        // example sourceString = "http://{host}:{port}/"; placeholderPrefix = "{";  placeholderSuffix = "}"
        // The function getPlaceholderValue could get the result from a system discovery
        // return the substituted string: "http://localhost:8080/"
        {
            return Regex.Replace(sourceString, Regex.Escape(placeholderPrefix) + @".+?" + Regex.Escape(placeholderSuffix),
                match => getPlaceholderValue(match.Value.Substring(placeholderPrefix.Length, match.Value.Length-placeholderPrefix.Length-placeholderSuffix.Length)), RegexOptions.IgnoreCase);
        }
        #endregion
    }
}
