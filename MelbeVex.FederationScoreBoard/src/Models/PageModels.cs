/*
 * Plain data classes passed to the scoreboard page templates, with no behavior of their own. Most
 * values are already formatted strings, so templates print them as given. The ShowClub/ShowNation
 * flags tell a template whether to show the club fields or the NOC field.
 */
using System.Collections.Generic;

namespace MelbeVex.FederationScoreBoard.Models
{
    /// <summary>
    /// One competitor line on a medal page, with its place as display text.
    /// </summary>
    public class CompetitorModel
    {
        public string Club { get; set; }

        public string ClubName { get; set; }

        public string ClubName2 { get; set; }

        public string Name { get; set; }

        public string Noc { get; set; }

        public string Place { get; set; }
    }

    /// <summary>
    /// Adds overall standing to the segment score card: total score, total rank, the previous
    /// season's best and whether it was beaten.
    /// </summary>
    public class FirstScoreFreeModel : FirstScoreShortModel
    {
        public bool HasNewSeasonsBest { get; set; }

        public string PreviousSeasonsBest { get; set; }

        public string TotalRank { get; set; }

        public string TotalScore { get; set; }
    }

    /// <summary>
    /// Score card for one performance. SkatingComponents holds the component values and
    /// SkatingComponentNames their labels as separate lists.
    /// </summary>
    public class FirstScoreShortModel
    {
        /// <summary>
        /// Club, ClubName, ClubName2 and Noc are marked nullable here, unlike the same fields in
        /// the other models.
        /// </summary>
        public string? Club { get; set; }

        public string? ClubName { get; set; }

        public string? ClubName2 { get; set; }

        public string Deduction { get; set; }

        public string Name { get; set; }

        public string? Noc { get; set; }

        public string ProgramComponentScore { get; set; }

        public string Rank { get; set; }

        public string SegmentName { get; set; }

        public bool ShowClub { get; set; }

        public bool ShowNation { get; set; }

        public IList<string> SkatingComponentNames { get; set; }

        public IList<string> SkatingComponents { get; set; }

        public int StartNumber { get; set; }

        public string TechnicalElementScore { get; set; }

        public string TotalSegmentScore { get; set; }
    }

    /// <summary>
    /// One official on a judges panel page, with their function and panel number as text.
    /// </summary>
    public class JudgeModel
    {
        public string Club { get; set; }

        public string ClubName { get; set; }

        public string ClubName2 { get; set; }

        public string Function { get; set; }

        public string Name { get; set; }

        public string Noc { get; set; }

        public string Number { get; set; }

        public string SegmentTitle { get; set; }

        public bool ShowClub { get; set; }

        public bool ShowNation { get; set; }
    }

    public class MedalModel
    {
        public string Category { get; set; }

        public IEnumerable<CompetitorModel> Competitors { get; set; }

        public string Place { get; set; }
    }

    /// <summary>
    /// Shown before a skater performs. ShortPoints, ShortRank and IsFirstSegment carry an earlier
    /// segment's result, and SeasonsBest goes with the HasSeasonsBest flag.
    /// </summary>
    public class PresentSkaterModel
    {
        public string CategorySegmentTitle { get; set; }

        public string Club { get; set; }

        public string ClubName { get; set; }

        public string ClubName2 { get; set; }

        public string Coach { get; set; }

        public bool HasSeasonsBest { get; set; }

        public bool IsFirstSegment { get; set; }

        public string Music { get; set; }

        public string Name { get; set; }

        public string Noc { get; set; }

        public string SeasonsBest { get; set; }

        public string ShortPoints { get; set; }

        public int ShortRank { get; set; }

        public bool ShowClub { get; set; }

        public bool ShowNation { get; set; }

        public int StartNumber { get; set; }
    }

    /// <summary>
    /// One row of a results table. Rank and Score are preformatted strings, while StartNumber stays
    /// numeric.
    /// </summary>
    public class RankingModel
    {
        public string Club { get; set; }

        public string ClubName { get; set; }

        public string ClubName2 { get; set; }

        public string Name { get; set; }

        public string Noc { get; set; }

        public string Rank { get; set; }

        public string Score { get; set; }

        public IList<string> SegmentRanks { get; set; }

        public int StartNumber { get; set; }
    }

    /// <summary>
    /// Results page: the ranking rows plus the start number of the skater currently on the ice.
    /// </summary>
    public class ResultModel
    {
        public string CategoryName { get; set; }

        public int CurrentStartNumber { get; set; }

        public IList<RankingModel> Ranking { get; set; }

        public string SegmentName { get; set; }

        public IList<string> SegmentShortNames { get; set; }

        public bool ShowClub { get; set; }

        public bool ShowNation { get; set; }
    }

    public class SegmentTitleModel
    {
        public string Category { get; set; }

        public string Competition { get; set; }

        public string Segment { get; set; }
    }

    public class TimeEntryModel
    {
        public string Club { get; set; }

        public string ClubName { get; set; }

        public string ClubName2 { get; set; }

        public string Name { get; set; }

        public string Noc { get; set; }

        /// <summary>
        /// A string, not an int, because WarmupGroupPage puts either a number with a trailing dot
        /// (such as "7.") or an invalid-result mark here.
        /// </summary>
        public string StartNumber { get; set; }
    }

    public class TimeModel
    {
        public string Time { get; set; }
    }

    public class VictoryCeremonyModel
    {
        public string Category { get; set; }
    }

    public class WarmupGroupModel
    {
        public bool ShowClub { get; set; }

        public bool ShowNation { get; set; }
        /// <summary>
        /// Entries appear in the order the time schedule lists them.
        /// </summary>
        public List<TimeEntryModel> WarmupGroup { get; set; }
    }
}
