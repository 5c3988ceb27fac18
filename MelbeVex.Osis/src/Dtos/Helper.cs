#nullable enable
using System.Globalization;

namespace MelbeVex.Osis.Dtos;

/// <summary>
/// Lenient number reading for the feed's attributes: an absent or unparsable value gives 0
/// instead of failing the whole message.
/// </summary>
internal static class Helper
{
    public static int ConvertToInt(string? value)
    {
        int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result);
        return result;
    }
}
