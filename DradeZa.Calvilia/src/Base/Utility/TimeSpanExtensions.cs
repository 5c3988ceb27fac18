using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace DradeZa.Calvilia.Base.Utility
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class TimeSpanExtensions
    {
        [PublicAPI]
        public static string ToFormattedString(this TimeSpan timespan, string format = "{0:00}:{1:00}:{2:00}.{3:0000}") =>
            string.Format(format, 
                          (int)timespan.TotalHours,
                          timespan.Minutes,
                          timespan.Seconds,
                          timespan.Milliseconds*10);
    }
}
