using System;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Common.Parameter;

namespace MelbeVex.Odf.Builder.Helper;

/// <summary>
/// Maps category levels to six-character level names used in result codes and back.
/// </summary>
public class ResultSystemCodeBase
{
    private static string Truncate(string value, int maxLength)
    {
        // Null or empty input yields an empty string, which the caller pads with dashes.
        return string.IsNullOrEmpty(value) ? string.Empty : value.Substring(0, Math.Min(value.Length, maxLength));
    }

    public ISetupManager SetupManager { get; set; }

    public string GetCategoryLevelRscName(Category category)
    {
        // ParentEvent and its CompetitionSetting must not be null here; every level, even those
        // not needing it, dereferences them.
        var youthCompetition = category.ParentEvent.CompetitionSetting.IsYouthCompetition();

        switch (category.Level)
        {
            case Category.Levels.Undefined:
                return "------";
            case Category.Levels.Championship:
                // In youth competitions the championship level has no level name and is coded as
                // dashes.
                return youthCompetition ? "------" : "JUNIOR";
            case Category.Levels.BasicNovice:
                return "BASNOV";
            case Category.Levels.AdvancedNovice:
                return "ADVNOV";
            case Category.Levels.IntermediateNovice:
                return "INTNOV";
            case Category.Levels.Senior:
                return "ADULT-";
            case Category.Levels.Interskate:
                return "MIXAGE";
            case Category.Levels.Neli:
                return "SENELI";
            case Category.Levels.Masters:
                return "MASTER";
            case Category.Levels.Custom:
                var customCategory = SetupManager.GetCustomLevel(category);
                // Custom level codes are cut or padded to exactly six characters; a missing custom
                // level gives six dashes.
                return Truncate(customCategory?.RscCode ?? string.Empty, 6).PadRight(6, '-');
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Any name not listed, including custom codes, is treated as a custom level.
    /// </summary>
    protected static Category.Levels GetCategoryLevel(string rscName)
    {
        return rscName switch
               {
                   "------" => Category.Levels.Undefined,
                   "JUNIOR" => Category.Levels.Championship,
                   "BASNOV" => Category.Levels.BasicNovice,
                   "ADVNOV" => Category.Levels.AdvancedNovice,
                   "INTNOV" => Category.Levels.IntermediateNovice,
                   "ADULT-" => Category.Levels.Senior,
                   "MIXAGE" => Category.Levels.Interskate,
                   "SENELI" => Category.Levels.Neli,
                   "MASTER" => Category.Levels.Masters,
                   _ => Category.Levels.Custom,
               };
    }
}
