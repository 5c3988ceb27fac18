using System.Globalization;

namespace MelbeVex.Welvitor.Helper;

/// <summary>
///     Number format extensions for TV.
/// </summary>
internal static class WelvitorFormatExtension
{
    /// <summary>
    ///     Converts to an Welvitor string.
    /// </summary>
    /// <param name="value">The value.</param>
    public static string ToWelvitorDeduction(this decimal value)
    {
        // Zero is sent as "0.00", unlike scores, which leave it empty.
        if (value != default(decimal))
        {
            // Invariant culture keeps the decimal point, e.g. 1.5 becomes "1.50".
            return value.ToString("#0.00", CultureInfo.InvariantCulture);
        }

        return "0.00";
    }

    /// <summary>
    ///     Converts to an Welvitor string.
    /// </summary>
    /// <param name="value">The value.</param>
    public static string ToWelvitorInt(this int value)
    {
        if (value != 0)
        {
            return value.ToString("#", CultureInfo.InvariantCulture);
        }

        // Zero becomes an empty field rather than "0".
        return string.Empty;
    }

    /// <summary>
    ///     Converts to an Welvitor string.
    /// </summary>
    /// <param name="value">The value.</param>
    public static string ToWelvitorScore(this decimal value)
    {
        if (value != default(decimal))
        {
            return value.ToString("##0.00", CultureInfo.InvariantCulture);
        }

        // A zero score yields an empty field, for example before marks exist.
        return string.Empty;
    }
}
