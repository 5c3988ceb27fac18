using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;

namespace MelbeVex.Odf.Builder.Helper;

/// <summary>
/// Category values in the form the message builders read them.
/// </summary>
public static class OdfCategoryExtension
{
    /// <summary>
    /// The level's description text; no level gives an empty text.
    /// </summary>
    public static string GetDescriptionValue(this Category.Levels? level) =>
        level.HasValue ? level.Value.GetDescription() : string.Empty;
}
