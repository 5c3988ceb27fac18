/*
 * Builds a string of one character repeated, for example 'x'.Times(3) gives xxx, and 0 gives an
 * empty string.
 */
namespace DradeZa.Feed.DataImport.Infrastructure.Extensions
{
    public static class CharExtensions
    {
        public static string Times(this char c, uint multiplier)
        {
            return multiplier == 0 ? string.Empty : string.Empty.PadRight((int)multiplier, c);
        }
    }
}
