/*
 * Blank input is valid and stored as 0; one or two digits are stored as their number, 0 to 99. A
 * value containing a letter is encoded into a range above 10000, so the three forms never collide.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace MelbeVex.RestApi.Helpers;

/// <summary>
/// Converts alphanumeric MapIndex values from LANROTRO API responses into legacy NHibernate
/// integer representations, and validates API payloads that use the new format.
/// </summary>
public static class LanrotroMapIndexCodec
{
    // LANROTRO API contract: 1-2 chars, [1-9], [A-Z], [a-z]
    private static readonly Regex ApiAlphanumericPattern = new(
        "^[1-9A-Za-z]{1,2}$",
        RegexOptions.Compiled);

    // Legacy format: 1-2 numeric digits
    private static readonly Regex LegacyDigitsPattern = new(
        "^[0-9]{1,2}$",
        RegexOptions.Compiled);

    public static bool IsValidOrEmpty(string? mapIndex)
    {
        if (string.IsNullOrWhiteSpace(mapIndex))
        {
            return true;
        }

        var trimmed = mapIndex.Trim();
        // The length check comes before the patterns, so anything over two characters fails fast.
        if (trimmed.Length > 2)
        {
            return false;
        }

        return LegacyDigitsPattern.IsMatch(trimmed) || ApiAlphanumericPattern.IsMatch(trimmed);
    }

    public static bool TryToPersistedInt(string? mapIndex, out int value)
    {
        // Blank input succeeds with 0, the same value as "0".
        value = 0;
        if (string.IsNullOrWhiteSpace(mapIndex))
        {
            return true;
        }

        var trimmed = mapIndex.Trim();
        if (trimmed.Length > 2)
        {
            return false;
        }

        // Digit input keeps its numeric value: "07" gives 7 and "99" gives 99.
        if (LegacyDigitsPattern.IsMatch(trimmed) &&
            int.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out var legacyValue))
        {
            value = legacyValue;
            return true;
        }

        if (!ApiAlphanumericPattern.IsMatch(trimmed))
        {
            return false;
        }

        if (int.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out var numericValue) &&
            trimmed.Length == 1)
        {
            value = numericValue;
            return true;
        }

        if (trimmed.Length == 1)
        {
            // One letter gives 10000 plus its code: "A" gives 10009 and "z" gives 10060.
            value = 10000 + EncodeChar(trimmed[0]);
            return true;
        }

        // Each code is under 64, so every pair maps to its own value: "A1" gives 20000 + 9*64 + 0
        // = 20576 and "zz" gives 23900, the highest.
        value = 20000 + EncodeChar(trimmed[0]) * 64 + EncodeChar(trimmed[1]);
        return true;
    }

    /// <summary>
    /// '1'-'9' give 0-8, 'A'-'Z' give 9-34 and 'a'-'z' give 35-60. Input passing the API pattern
    /// never reaches the 0 fallback.
    /// </summary>
    private static int EncodeChar(char ch) => ch switch
    {
        >= '1' and <= '9' => ch - '1',
        >= 'A' and <= 'Z' => 9 + (ch - 'A'),
        >= 'a' and <= 'z' => 35 + (ch - 'a'),
        _ => 0
    };
}
