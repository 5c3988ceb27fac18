
/*
 * Holds a team's stored standings as plain persisted values: an overall rank and sort order, plus
 * a rank and sort order after each short and free segment of men, ladies, pairs and ice dance.
 * Nothing here computes or checks them.
 */
namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    /// <summary>
    /// Stored team ranking per discipline, with a rank and a sort order after each short and free
    /// segment plus overall totals.
    /// </summary>
    public class TeamRankLegacy : DomainObject<int>
    {
        public virtual bool FinalReached { get; set; }
        /// <summary>
        /// Back-reference to the team; Team.TeamRankLegacy points the other way, and nothing here
        /// keeps the two in step.
        /// </summary>
        public virtual Team Team { get; set; }
        public virtual int TotalRank { get; set; }
        public virtual int TotalRankAfterIceDanceFree { get; set; }
        public virtual int TotalRankAfterIceDanceShort { get; set; }
        public virtual int TotalRankAfterLadiesFree { get; set; }
        public virtual int TotalRankAfterLadiesShort { get; set; }
        public virtual int TotalRankAfterMenFree { get; set; }
        public virtual int TotalRankAfterMenShort { get; set; }
        public virtual int TotalRankAfterPairsFree { get; set; }
        public virtual int TotalRankAfterPairsShort { get; set; }
        /// <summary>
        /// Each TotalRank field has a TotalSortOrder partner with the same suffix, so a new segment
        /// needs both added.
        /// </summary>
        public virtual int TotalSortOrder { get; set; }
        public virtual int TotalSortOrderAfterIceDanceFree { get; set; }
        public virtual int TotalSortOrderAfterIceDanceShort { get; set; }
        public virtual int TotalSortOrderAfterLadiesFree { get; set; }
        public virtual int TotalSortOrderAfterLadiesShort { get; set; }
        public virtual int TotalSortOrderAfterMenFree { get; set; }
        public virtual int TotalSortOrderAfterMenShort { get; set; }
        public virtual int TotalSortOrderAfterPairsFree { get; set; }
        public virtual int TotalSortOrderAfterPairsShort { get; set; }
    }
}
