/*
 * Formats a string with arguments using the current culture, exactly as string.Format does.
 */
namespace DradeZa.Feed.Services.Internal.IndexedLinq
{
  internal static class StringExtensions
  {
    internal static string FormatWith(this string format, params object[] args)
    {
      return string.Format(format, args);
    }
  }
}
