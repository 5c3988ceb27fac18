using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JetBrains.Annotations;

namespace DradeZa.Calvilia.Base.Utility
{
  [ExcludeFromCodeCoverage]
  [GeneratedCode("Utility", "1.0")]
  internal static class TimeSpanExtensions
  {
    [PublicAPI]
    public static string ToFormattedString( this TimeSpan timespan, 
                                            string format = @"{0:00}:{1:00}:{2:00}.{3:000}" )
    {
      Guard.ArgumentNotNullOrEmpty( format, nameof( format ) );

      return string.Format( CultureInfo.InvariantCulture,
                            format,
                            timespan.Hours,
                            timespan.Minutes,
                            timespan.Seconds,
                            timespan.Milliseconds );
    }
  }
}
