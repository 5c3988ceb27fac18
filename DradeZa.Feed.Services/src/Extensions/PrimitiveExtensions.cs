/*
 * Widens unsigned, signed and single-precision values to double. The nullable forms fall back to
 * the given default when the value is null.
 */
namespace DradeZa.Feed.Services.Extensions
{
    internal static class PrimitiveExtensions
    {
        public static double AsDouble(this ulong? value, double defaultValue)
        {
            // A double holds integers exactly only up to 2^53, so larger ulong or long values are
            // rounded.
            return value ?? defaultValue;
        }

        public static double AsDouble(this ulong value)
        {
            return value;
        }

        public static double AsDouble(this long? value, double defaultValue)
        {
            return value ?? defaultValue;
        }

        public static double AsDouble(this long value)
        {
            return value;
        }

        public static double AsDouble(this float? value, double defaultValue)
        {
            return value ?? defaultValue;
        }

        public static double AsDouble(this float value)
        {
            // Float to double is exact, but a value like 0.1f shows as about 0.10000000149 after
            // widening.
            return value;
        }
    }
}
