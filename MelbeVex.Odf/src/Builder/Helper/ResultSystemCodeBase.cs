using System;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Common.Parameter;

namespace MelbeVex.Odf.Builder.Helper;

/// <summary>
/// Maps category levels to six-character level names used in result codes and back, and reads
/// level, type, code index and segment type back from a code that ResultSystemCode built
/// (3 discipline, 1 gender, 8 event type, 8 level, 2 index, 4 phase, 8 unit characters).
/// </summary>
public class ResultSystemCodeBase : IResultSystemCodeConverter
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
            case Category.Levels.Junior:
                // In youth competitions the junior level has no level name and is coded as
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
            case Category.Levels.MixedAge:
                return "MIXAGE";
            case Category.Levels.SeniorElite12:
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
                   "JUNIOR" => Category.Levels.Junior,
                   "BASNOV" => Category.Levels.BasicNovice,
                   "ADVNOV" => Category.Levels.AdvancedNovice,
                   "INTNOV" => Category.Levels.IntermediateNovice,
                   "ADULT-" => Category.Levels.Senior,
                   "MIXAGE" => Category.Levels.MixedAge,
                   "SENELI" => Category.Levels.SeniorElite12,
                   "MASTER" => Category.Levels.Masters,
                   _ => Category.Levels.Custom,
               };
    }

    public Category.Levels? ConvertToCategoryLevel(string resultSystemCode)
    {
        var levelRsc = GetLevelRscCode(resultSystemCode);
        return levelRsc == null ? null : GetCategoryLevel(levelRsc);
    }

    /// <summary>
    /// The inverse of ResultSystemCode's event type and gender; null for an unmatched event type.
    /// </summary>
    public Category.Types? ConvertToCategoryType(string resultSystemCode)
    {
        return Part(resultSystemCode, 4, 8)?.TrimEnd('-') switch
        {
            "SINGLES" => resultSystemCode[3] == 'W' ? Category.Types.Ladies : Category.Types.Men,
            "PAIRS" => Category.Types.Pairs,
            "ICEDANCE" => Category.Types.IceDance,
            "SOLDANCE" => Category.Types.SoloIceDance,
            "SYNCHRON" => Category.Types.SynchronizedSkating,
            _ => null
        };
    }

    /// <summary>
    /// The inverse of ResultSystemCode's phase and unit type; null for the all-dash phase, which
    /// several segment types share.
    /// </summary>
    public Segment.Types? ConvertToSegmentType(string resultSystemCode)
    {
        return (Part(resultSystemCode, 22, 4), Part(resultSystemCode, 30, 2)) switch
        {
            (_, "PK") => Segment.Types.PatternDanceWithKeyPoint,
            (_, "PD") => Segment.Types.PatternDanceWithoutKeyPoint,
            ("FNL-", _) => Segment.Types.Free,
            ("QUAL", _) => Segment.Types.Short,
            _ => null
        };
    }

    /// <summary>0 for the dashes of a category without code index.</summary>
    public int GetCategoryCodeIndex(string resultSystemCode)
    {
        return int.TryParse(Part(resultSystemCode, 20, 2), out var codeIndex) ? codeIndex : 0;
    }

    public string GetLevelRscCode(string resultSystemCode)
    {
        return Part(resultSystemCode, 12, 6);
    }

    private static string Part(string resultSystemCode, int start, int length)
    {
        return resultSystemCode?.Length >= start + length ? resultSystemCode.Substring(start, length) : null;
    }
}
