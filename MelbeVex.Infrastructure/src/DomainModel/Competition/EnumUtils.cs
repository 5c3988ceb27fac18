using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

/// <summary>
/// Reads the Description attribute of enum members. A description may hold several variants
/// separated by '|', by category group: singles, couples (pairs and ice dance), synchronized teams
/// and solo ice dance. A group without its own variant uses the first one.
/// </summary>
public static class EnumUtils
{
    /// <summary>
    /// The whole Description text, or the member name when it has none.
    /// </summary>
    public static string Description(this Enum value)
    {
        var field = value.GetType().GetField(value.ToString());
        var attribute = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
        return attribute?.Description ?? value.ToString();
    }

    /// <summary>
    /// The first variant of the description.
    /// </summary>
    public static string GetDescription(this Enum value) => GetVariant(value, 0);

    /// <summary>
    /// The variant of the description for the category's group, e.g. "Remaining Couples" for an
    /// ice dance category.
    /// </summary>
    public static string GetDescription(this Enum value, Category.Types categoryType)
    {
        var index = categoryType switch
        {
            Category.Types.Pairs or Category.Types.IceDance or Category.Types.UsCouples => 1,
            Category.Types.SynchronizedSkating or Category.Types.UsTeams => 2,
            Category.Types.SoloIceDance => 3,
            _ => 0
        };

        return GetVariant(value, index);
    }

    /// <summary>
    /// The descriptions carry no variants per output, so every output gets the first variant.
    /// </summary>
    public static string GetDescription(this Enum value, OutputDescriptionType outputDescriptionType) => GetVariant(value, 0);

    /// <summary>
    /// The season of an element list version such as "2425"; an unknown version gives None.
    /// </summary>
    public static Season GetElementListVersion(string version)
    {
        return !string.IsNullOrEmpty(version) && Enum.TryParse("Season" + version, out Season season) ? season : Season.None;
    }

    /// <summary>
    /// Puts a space before each inner capital, e.g. "FreeSkating" becomes "Free Skating".
    /// </summary>
    public static string SplitPascalCase(string value)
    {
        return string.IsNullOrEmpty(value) ? value : Regex.Replace(value, "(?<=[a-z0-9])(?=[A-Z])", " ");
    }

    private static string GetVariant(Enum value, int index)
    {
        var variants = Description(value).Split('|');
        return index < variants.Length ? variants[index] : variants[0];
    }
}
