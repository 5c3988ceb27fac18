using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using JetBrains.Annotations;
using DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching;

namespace DradeZa.Calvilia.Base.Utility
{
  [ExcludeFromCodeCoverage]
  [GeneratedCode("Utility", "1.0")]
  internal static class StringExtensions
  {
    [PublicAPI]
    public static byte[] GetBytes(this string str, Encoding encoding = null)
    {
      if (encoding != null)
        return encoding.GetBytes(str);

      return Encoding.Default.GetBytes(str);
    }

    [PublicAPI]
    public static byte[] GetBytes(this string str, int codePage)
    {
      return Encoding.GetEncoding(codePage).GetBytes(str);
    }

    [PublicAPI]
    public static byte[] GetBytes(this string str, string encodingName)
    {
      return Encoding.GetEncoding(encodingName).GetBytes(str);
    }

    [PublicAPI]
    public static string GetString(this byte[] bytes, Encoding encoding = null)
    {
      if (encoding != null)
        return encoding.GetString(bytes);

      return Encoding.Default.GetString(bytes);
    }

    [PublicAPI]
    public static string GetString(this byte[] bytes, int codePage)
    {
      return Encoding.GetEncoding(codePage).GetString(bytes);
    }

    [PublicAPI]
    public static string GetString(this byte[] bytes, string encodingName)
    {
      return Encoding.GetEncoding(encodingName).GetString(bytes);
    }

    [PublicAPI]
    public static IEnumerable<string> Lines(this string text)
    {
      using (var sr = new StringReader(text))
      {
        string line;
        while ((line = sr.ReadLine()) != null)
        {
          yield return line;
        }
      }
    }

    private static readonly Regex _isValidIpv4AddressRegEx = new Regex( @"^([1-9]|[1-9][0-9]{1}|1[0-9]{2}|2[0-4][0-9]{1}|25[0-5]){1}(\.([0-9]|[1-9][0-9]{1}|1[0-9]{2}|2[0-4][0-9]{1}|25[0-5])){3}$" );

    [PublicAPI]
    public static bool IsValidFileName( this string filename )
    {
      var isValid = false;

      var escapedChars = Regex.Escape( new string( Path.GetInvalidFileNameChars() ) + @"\/" );
      var regExPattern = string.Format( CultureInfo.InvariantCulture, @"[{0}]", escapedChars );

      if ( !Regex.IsMatch( filename, regExPattern ) )
      {
        try
        {
          var fi = new FileInfo( filename );
          isValid = true;
        }
        catch ( ArgumentException )
        {
          // System.ArgumentException: Path is not of a legal form.
          isValid = false;
        }
        catch ( PathTooLongException )
        {
          // System.IO.PathTooLongException: The specified path, file name, or both exceed the system-defined maximum length. 
          // For example, on Windows-based platforms, paths must be less than 248 characters and file names must be less than 260 characters.
          isValid = false;
        }
        catch ( NotSupportedException )
        {
          // System.NotSupportedException: fileName contains a colon (:) in the middle of the string.
          isValid = false;
        }
      }

      return isValid;
    }

    [PublicAPI]
    public static string ToValidFileName( this string name,
                                          string replacementForInvalidChars = "_" )
    {
      Guard.ArgumentNotNullOrEmpty( name, "this" );

      var escapedChars = Regex.Escape( new string( Path.GetInvalidFileNameChars() ) + @"\/" );
      var regExPattern = string.Format( CultureInfo.InvariantCulture, @"[{0}]", escapedChars );

      var validName = Regex.Replace( name, regExPattern, replacementForInvalidChars );
      validName = validName.Replace( '’', '\'' );
      validName = validName.Replace( '•', '-' );

      // remove accents/diacritics characters
      validName = validName.RemoveDiacritics();

      // remove double space (occurs when string has a valid removed char in the center of string)
      validName = validName.Replace( "  ", " " );

      return validName;
    }

    [PublicAPI]
    public static bool IsValidPathName( this string pathName )
    {
      if ( Path.GetInvalidPathChars().Any( c => pathName.Contains( c ) ) )
      {
        return false;
      }

      // ignore the first meaningful 2 chars (needed for win paths: e.g. path starts: "c:\")
      var path = pathName;

      if ( pathName.Length >= 2 && pathName[1] == ':' )
      {
        path = pathName.Substring( 2 );
      }

      // check remaining part for invalid chars
      var invalidPathChars = Path.GetInvalidFileNameChars();

      var parts = path.Split( new [] {'\\', '/'}, StringSplitOptions.RemoveEmptyEntries );

      foreach ( var part in parts )
      {
        if ( invalidPathChars.Any( c =>
                                        part.Contains( c ) ) )
        {
          return false;
        }
      }

      var isValid = false;

      try
      {
        var di = new DirectoryInfo( pathName );
        isValid = true;
      }
      catch ( ArgumentException )
      {
        isValid = false;
      }
      catch ( PathTooLongException )
      {
        // System.IO.PathTooLongException: The specified path, file name, or both exceed the system-defined maximum length. 
        // For example, on Windows-based platforms, paths must be less than 248 characters and file names must be less than 260 characters.
        isValid = false;
      }
      catch ( NotSupportedException )
      {
        // System.NotSupportedException: path contains a colon (:) in the middle of the string.
        isValid = false;
      }

      return isValid;
    }

    [PublicAPI]
    public static string ToValidPathName( this string invalidPathName )
    {
      Guard.ArgumentNotNullOrWhiteSpace( invalidPathName, nameof( invalidPathName ) );

      var escapedChars = @"/:*?<>""" + Regex.Escape( new string( Path.GetInvalidPathChars() ) );
      var regExPattern = string.Format( CultureInfo.InvariantCulture, @"[{0}]+", escapedChars );

      var validPath = Regex.Replace( invalidPathName, regExPattern, "_" );

      return validPath;
    }

    private static readonly Regex _isValidEmailRegEx = new Regex( @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase );

    private static readonly Regex _isValidEmailConvertUnicodeDomainNamesRegEx = new Regex( "(@)(.+)$", RegexOptions.None );

    private static string DomainMapper( Match match )
    {
      var idn = new IdnMapping();

      var domainName = match.Groups[2].Value;
      domainName = idn.GetAscii( domainName );

      return match.Groups[1].Value + domainName;
    }

    [PublicAPI]
    public static bool IsValidEmail( this string strIn )
    {
      if ( string.IsNullOrEmpty( strIn ) )
      {
        return false;
      }

      // convert unicode domain names to punycode
      try
      {
        strIn = _isValidEmailConvertUnicodeDomainNamesRegEx.Replace( strIn, DomainMapper );
      }
      catch ( RegexMatchTimeoutException )
      {
        return false;
      }
      catch ( ArgumentException )
      {
        return false;
      }

      // check for valid email
      try
      {
        return _isValidEmailRegEx.IsMatch( strIn );
      }
      catch ( RegexMatchTimeoutException )
      {
        return false;
      }
    }


    [PublicAPI]
    public static string ToTitleCase( this string text,
                                      CultureInfo cultureInfo = null )
    {
      if ( cultureInfo == null )
      {
        cultureInfo = Thread.CurrentThread.CurrentCulture;
      }

      return cultureInfo.TextInfo.ToTitleCase( text );
    }

    [PublicAPI]
    public static string CamelCaseToSentence( this string str )
    {
      if ( String.IsNullOrEmpty( str ) )
        return str;

      var sb = new StringBuilder( 32 );
      sb.Append( Char.ToUpper( str[0], CultureInfo.CurrentCulture ) );

      for ( var i = 1; i < str.Length; i++ )
      {
        if ( Char.IsLower( str[i] ) )
        {
          sb.Append( str[i] );
        }
        else
        {
          sb.Append( " " );
          sb.Append( Char.ToLower( str[i], CultureInfo.CurrentCulture ) );
        }
      }

      return sb.ToString();
    }

    [PublicAPI]
    public static string Left( this string text,
                               int length )
    {
      if ( length > 0 )
      {
        return text.Substring( 0, length );
      }

      if ( length < 0 )
      {
        return text.Substring( 0, text.Length + length );
      }

      // ( len == 0 )
      return String.Empty;
    }


    [PublicAPI]
    public static string Right( this string text,
                                int length )
    {
      if ( length > 0 )
      {
        return text.Substring( text.Length - length );
      }

      if ( length < 0 )
      {
        return text.Substring( -length, text.Length + length );
      }

      // ( len == 0 )
      return String.Empty;
    }

    [PublicAPI]
    public static string SubstringBeforeFirst( this string text,
                                               string searchFor,
                                               int startIndex = 0,
                                               StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      var pos = text.IndexOf( searchFor, startIndex, stringComparison );
      if ( pos < 0 )
        return null; // Not found

      return text.Substring( 0, pos );
    }

    [PublicAPI]
    public static string SubstringBeforeFirst( this string text,
                                               string searchFor,
                                               int startIndex,
                                               int numberOfCharactersToExamine,
                                               StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      var pos = text.IndexOf( searchFor, startIndex, numberOfCharactersToExamine, stringComparison );
      if ( pos < 0 )
        return null; // Not found

      return text.Substring( 0, pos );
    }


    private static string SubstringAfter( string source,
                                          string searchFor,
                                          int searchForPosition )
    {
      var searchForLength = searchFor.Length;

      if ( source.Length > searchForPosition + searchForLength )
      {
        return source.Substring( searchForPosition + searchForLength );
      }
      else
      {
        return String.Empty;
      }
    }

    [PublicAPI]
    public static string SubstringAfterFirst( this string text,
                                              string searchFor,
                                              int startIndex = 0,
                                              StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      var pos = text.IndexOf( searchFor, startIndex, stringComparison );
      if ( pos < 0 )
      {
        return null; // Not found
      }

      return SubstringAfter( text, searchFor, pos );
    }

    [PublicAPI]
    public static string SubstringAfterFirst( this string text,
                                              string searchFor,
                                              int startIndex,
                                              int numberOfCharactersToExamine,
                                              StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      var pos = text.IndexOf( searchFor, startIndex, numberOfCharactersToExamine, stringComparison );
      if ( pos < 0 )
        return null; // Not found

      return SubstringAfter( text, searchFor, pos );
    }


    [PublicAPI]
    public static string SubstringBeforeLast( this string text,
                                              string searchFor,
                                              int? startIndex = null,
                                              StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      int pos;

      if ( startIndex != null )
      {
        pos = text.LastIndexOf( searchFor, startIndex.Value, stringComparison );
      }
      else
      {
        pos = text.LastIndexOf( searchFor, stringComparison );
      }

      if ( pos < 0 )
        return null; // Not found

      return text.Substring( 0, pos );
    }

    [PublicAPI]
    public static string SubstringBeforeLast( this string text,
                                              string searchFor,
                                              int? startIndex,
                                              int numberOfCharactersToExamine,
                                              StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      int pos;

      if ( startIndex != null )
      {
        pos = text.LastIndexOf( searchFor, startIndex.Value, numberOfCharactersToExamine, stringComparison );
      }
      else
      {
        pos = text.LastIndexOf( searchFor, text.Length, numberOfCharactersToExamine, stringComparison );
      }

      if ( pos < 0 )
        return null; // Not found

      return text.Substring( 0, pos );
    }

    [PublicAPI]
    public static string SubstringAfterLast( this string text,
                                             string searchFor,
                                             int? startIndex = null,
                                             StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      int pos;

      if ( startIndex != null )
      {
        pos = text.LastIndexOf( searchFor, startIndex.Value, stringComparison );
      }
      else
      {
        pos = text.LastIndexOf( searchFor, stringComparison );
      }

      if ( pos < 0 )
        return null; // Not found

      return SubstringAfter( text, searchFor, pos );
    }

    [PublicAPI]
    public static string SubstringAfterLast( this string text,
                                             string searchFor,
                                             int? startIndex,
                                             int numberOfCharactersToExamine,
                                             StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      int pos;

      if ( startIndex != null )
      {
        pos = text.LastIndexOf( searchFor, startIndex.Value, numberOfCharactersToExamine, stringComparison );
      }
      else
      {
        pos = text.LastIndexOf( searchFor, text.Length, numberOfCharactersToExamine, stringComparison );
      }

      if ( pos < 0 )
        return null; // Not found

      return SubstringAfter( text, searchFor, pos );
    }


    [PublicAPI]
    public static Tuple<string, string> SubstringBeforeAfterFirst( this string text,
                                                                   string searchFor,
                                                                   int startIndex = 0,
                                                                   StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      var pos = text.IndexOf( searchFor, startIndex, stringComparison );
      if ( pos < 0 )
        return null; // Not found

      return new Tuple<string, string>( text.Substring( 0, pos ),
                                        SubstringAfter( text, searchFor, pos )
                                      );
    }

    [PublicAPI]
    public static Tuple<string, string> SubstringBeforeAfterFirst( this string text,
                                                                   string searchFor,
                                                                   int startIndex,
                                                                   int numberOfCharactersToExamine,
                                                                   StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      var pos = text.IndexOf( searchFor, startIndex, numberOfCharactersToExamine, stringComparison );
      if ( pos < 0 )
        return null; // Not found

      return new Tuple<string, string>( text.Substring( 0, pos ),
                                        SubstringAfter( text, searchFor, pos )
                                      );
    }

    [PublicAPI]
    public static Tuple<string, string> SubstringBeforeAfterLast( this string text,
                                                                  string searchFor,
                                                                  int? startIndex = null,
                                                                  StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      int pos;

      if ( startIndex != null )
      {
        pos = text.LastIndexOf( searchFor, startIndex.Value, stringComparison );
      }
      else
      {
        pos = text.LastIndexOf( searchFor, text.Length, stringComparison );
      }

      if ( pos < 0 )
        return null; // Not found

      return new Tuple<string, string>( text.Substring( 0, pos ),
                                        SubstringAfter( text, searchFor, pos )
                                      );
    }

    [PublicAPI]
    public static Tuple<string, string> SubstringBeforeAfterLast( this string text,
                                                                  string searchFor,
                                                                  int? startIndex,
                                                                  int numberOfCharactersToExamine,
                                                                  StringComparison stringComparison = StringComparison.CurrentCulture )
    {
      Guard.ArgumentNotNullOrEmpty( searchFor, nameof( searchFor ) );

      int pos;

      if ( startIndex != null )
      {
        pos = text.LastIndexOf( searchFor, startIndex.Value, numberOfCharactersToExamine, stringComparison );
      }
      else
      {
        pos = text.LastIndexOf( searchFor, text.Length, numberOfCharactersToExamine, stringComparison );
      }

      if ( pos < 0 )
        return null; // Not found

      return new Tuple<string, string>( text.Substring( 0, pos ),
                                        SubstringAfter( text, searchFor, pos )
                                      );
    }

    [PublicAPI]
    public static string RemoveDiacritics( this string s )
    {
      var normalizedString = s.Normalize( NormalizationForm.FormD );
      var stringBuilder = new StringBuilder();

      for ( var i = 0; i < normalizedString.Length; i++ )
      {
        var c = normalizedString[i];
        if ( CharUnicodeInfo.GetUnicodeCategory( c ) != UnicodeCategory.NonSpacingMark )
          stringBuilder.Append( c );
      }

      return stringBuilder.ToString();
    }

    [PublicAPI]
    public static string RemoveEndChar( this string text,
                                        char ch )
    {
      Guard.ArgumentNotNull( ch, nameof( ch ) );

      var currentString = text;

      var n = currentString.Length - 1;
      while ( n >= 0 && currentString[n] == ch )
      {
        n--;
      }

      if ( n < currentString.Length - 1 )
      {
        currentString = currentString.Remove( n + 1 );
      }

      return currentString;
    }

    [PublicAPI]
    public static string Replace( this string source,
                                  string oldValue,
                                  string newValue,
                                  StringComparison comparisonType )
    {
      Guard.ArgumentNotNull( oldValue, nameof( oldValue ) );

      if ( ( source.Length == 0 ) || ( oldValue.Length == 0 ) )
      {
        return source;
      }

      var result = new StringBuilder();
      int previousStart = 0, start;
      while ( ( start = source.IndexOf( oldValue, previousStart, comparisonType ) ) > -1 )
      {
        result.Append( source, previousStart, start - previousStart );
        result.Append( newValue );
        previousStart = start + oldValue.Length;
      }

      result.Append( source, previousStart, source.Length - previousStart );

      return result.ToString();
    }

    [PublicAPI]
    public static bool IsLocalIpAddress( this string host )
    {
      if ( string.IsNullOrEmpty( host ) )
      {
        return false;
      }

      // direct check for host ip: 127.0.0.1
      if ( host == "localhost" || host == "127.0.0.1" )
      {
        return true;
      }

      // check first host-ipv4
      if ( host.IsValidIpv4Address() )
      {
        try
        {
          // get host IP addresses
          var hostIPs = Dns.GetHostAddresses( host );

          // get local computer ips
          var localIPs = Dns.GetHostAddresses( Dns.GetHostName() );

          // check if host-ip agrees with localhost-ip
          // check if host is loopback-ip
          foreach ( var oneHostIp in hostIPs.Where( oneHostIp => oneHostIp.ToString() == host ) )
          {
            if ( IPAddress.IsLoopback( oneHostIp ) )
            {
              return true;
            }
            foreach ( var oneLocalIp in localIPs )
            {
              if ( oneHostIp.Equals( oneLocalIp ) )
              {
                return true;
              }
            }
          }
        }
        catch ( SocketException )
        {
          return false;
        }
      }

      return false;
    }

    [PublicAPI]
    public static bool IsValidIpv4Address( this string addr )
    {
      if ( string.IsNullOrEmpty( addr ) )
      {
        return false;
      }

      // special handled nicely with c# code (to reduce cpu and memory during runtime)
      if ( addr == "localhost" )
      {
        return true;
      }

      // check for valid ipv4 numbers
      if ( _isValidIpv4AddressRegEx.IsMatch( addr ) )
      { 
        return true;
      }

      // the reg-ex didn't detect a valid ip - ask system to get ip for host-name
      IPAddress[] hostIPs;
      // catch: The name could not be resolved. Please see host status codes. 
      try
      {
        hostIPs = Dns.GetHostAddresses( addr );
      }
      catch ( SocketException )
      {
        return false;
      }
      catch ( ArgumentException )
      {
        return false;
      }

      // check for equal names
      return hostIPs.Any( hostIP => hostIP.ToString() == addr );
    }


    [PublicAPI]
    public static bool IsWildcardPattern( this string sourceString )
    {
      return sourceString.Contains( '*' ) || sourceString.Contains( '?' );
    }

    [PublicAPI]
    public static long GetInt64HashCode( this string strText )
    {
      long hashCode = 0;
      if ( !string.IsNullOrEmpty( strText ) )
      {
        // Unicode Encode Covering all character sets
        var byteContents = Encoding.Unicode.GetBytes( strText );
        byte[] hashText;
        using ( SHA256 hash = new SHA256Managed() )
        {
          hashText = hash.ComputeHash( byteContents );
        }


        var hashCodeStart = BitConverter.ToInt64( hashText, 0 );
        var hashCodeMedium = BitConverter.ToInt64( hashText, 8 );
        var hashCodeEnd = BitConverter.ToInt64( hashText, 24 );
        hashCode = hashCodeStart ^ hashCodeMedium ^ hashCodeEnd;
      }

      return hashCode;
    }

    [PublicAPI]
    public static string EncodeAsciiToBase64( this string toEncode )
    {
      Guard.ArgumentNotNullOrEmpty( toEncode, nameof( toEncode ) );
      return Convert.ToBase64String( Encoding.ASCII.GetBytes( toEncode ) );
    }

    [PublicAPI]
    public static string EncodeUTF8ToBase64( this string toEncode )
    {
      Guard.ArgumentNotNullOrEmpty( toEncode, nameof( toEncode ) );
      return Convert.ToBase64String( Encoding.UTF8.GetBytes( toEncode ) );
    }

    [PublicAPI]
    public static string EncodeUnicodeToBase64( this string toEncode )
    {
      Guard.ArgumentNotNullOrEmpty( toEncode, nameof( toEncode ) );
      return Convert.ToBase64String( Encoding.Unicode.GetBytes( toEncode ) );
    }

    [PublicAPI]
    public static string DecodeAsciiFromBase64( this string encodedData )
    {
      Guard.ArgumentNotNullOrEmpty( encodedData, nameof( encodedData ) );
      return Encoding.ASCII.GetString( Convert.FromBase64String( encodedData ) );
    }

    [PublicAPI]
    public static string DecodeUTF8FromBase64( this string encodedData )
    {
      Guard.ArgumentNotNullOrEmpty( encodedData, nameof( encodedData ) );
      return Encoding.UTF8.GetString( Convert.FromBase64String( encodedData ) );
    }

    [PublicAPI]
    public static string DecodeUnicodeFromBase64( this string encodedData )
    {
      Guard.ArgumentNotNullOrEmpty( encodedData, nameof( encodedData ) );
      return Encoding.Unicode.GetString( Convert.FromBase64String( encodedData ) );
    }

    private static readonly InMemoryCacheHandler<string, Regex> _wildcardSearchCaseSensitiveRegExCache
      = new InMemoryCacheHandler<string, Regex>(
                                                ( wildcardSearchPattern ) =>
                                                  {
                                                    return new Regex( TransformWildcardPatternToRegex( wildcardSearchPattern ) );
                                                  },
                                                cacheReductionMethod: CacheReductionMethod.KeepLastGet );
    private static readonly InMemoryCacheHandler<string, Regex> _wildcardSearchCaseInsensitiveRegExCache
      = new InMemoryCacheHandler<string, Regex>(
                                                ( wildcardSearchPattern ) =>
                                                  {
                                                    return new Regex( TransformWildcardPatternToRegex( wildcardSearchPattern ),
                                                                     RegexOptions.IgnoreCase );
                                                  },
                                                cacheReductionMethod: CacheReductionMethod.KeepLastGet );

    private static string TransformWildcardPatternToRegex( string wildcardSearchPattern )
    {
      return "^" +
             Regex.Escape( wildcardSearchPattern )
                  .Replace( @"\*",
                            ".*" )
                  .Replace( @"\?",
                            "." ) + "$";
    }

    [PublicAPI]
    public static bool WildcardMatch( this string sourceString,
                                      string wildcardSearchPattern,
                                      bool caseSensitive = true )
    {
      Guard.ArgumentNotNullOrEmpty( wildcardSearchPattern, nameof( wildcardSearchPattern ) );

      if ( caseSensitive )
      {
        return _wildcardSearchCaseSensitiveRegExCache
          .Get( wildcardSearchPattern )
          .IsMatch( sourceString );
      }
      else
      {
        return _wildcardSearchCaseInsensitiveRegExCache
          .Get( wildcardSearchPattern )
          .IsMatch( sourceString );
      }
    }

    [PublicAPI]
    public static string ReplacePlaceholders( this string sourceString, 
                                              Dictionary<string, string> placeholderValue, 
                                              string placeholderPrefix = "{", 
                                              string placeholderSuffix = "}")
    {
      return ReplacePlaceholders( sourceString,
                                  ( placeholder ) =>
                                  {
                                    if ( !placeholderValue.ContainsKey( placeholder ) )
                                    {
                                      return null;
                                    }

                                    return placeholderValue[placeholder];
                                  },
                                  placeholderPrefix,
                                  placeholderSuffix );
    }

    [PublicAPI]
    public static string ReplacePlaceholders( this string sourceString,
                                              Func<string, string> getPlaceholderValue, 
                                              string placeholderPrefix = "{",
                                              string placeholderSuffix = "}" )
    {
      Guard.ArgumentNotNull( getPlaceholderValue, nameof( getPlaceholderValue ) );
      Guard.ArgumentNotNullOrEmpty( placeholderPrefix, nameof( placeholderPrefix ) );
      Guard.ArgumentNotNullOrEmpty( placeholderSuffix, nameof( placeholderSuffix ) );

      var resultText = sourceString;

      bool replacingPerformed;

      var index = 0;
      do
      {
        replacingPerformed = false;
        if ( index >= 0 && index <= resultText.Length-1)
        {
          var startIndex = resultText.IndexOf( placeholderPrefix, index, StringComparison.Ordinal );
          if (startIndex >= 0)
          {
            index = -1;
            if ( resultText.Length > startIndex + 1)
            {
              index = resultText.IndexOf( placeholderSuffix, startIndex + 1, StringComparison.Ordinal );
            }
            if ( index > 0 )
            {
              var placeholder = resultText.Substring( startIndex + placeholderPrefix.Length, index - startIndex - placeholderPrefix.Length );

              // get placeholder value
              var replacingValue = getPlaceholderValue( placeholder );

              if ( replacingValue != null)
              {
                // replace placeholder with value
                var fullPlaceholder = placeholderPrefix + placeholder + placeholderSuffix;
                resultText = resultText.Remove( startIndex, fullPlaceholder.Length ).Insert( startIndex, replacingValue );

                index = replacingValue.Contains( fullPlaceholder ) ? startIndex + replacingValue.Length : startIndex;
              }
              else
              {
                index = startIndex + placeholderPrefix.Length;
              }
              replacingPerformed = true;
            }
          }
        }
      } while ( replacingPerformed );

      return resultText;
    }
  }
}
