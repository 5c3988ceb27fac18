/*
 * Extends RankingDetail with display-ready text for rank, total score and qualification mark, plus
 * a current-entry flag.
 */
namespace MelbeVex.Ui.RunSegment.ViewModels.Result
{
    using System.Diagnostics.CodeAnalysis;
    using ServiceContracts.Publisher;

    public class RankingWrapper: RankingDetail
    {
        public string DisplayRank { get; set; }

        public bool IsCurrent { get; set; }

        public string TotalScore { get; set; }

        public string SegmentQualificationMarkDisplay { get; set; }
    }
}
