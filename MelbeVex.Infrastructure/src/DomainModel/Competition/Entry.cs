/*
 * Links one competitor to one category and carries its draw placement, status and per-segment
 * results. The constructor registers the entry in both sides' collections, and equality and
 * hashing rest on that same category and competitor pair.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

public class Entry : DomainObject<int> {
    public Entry() {

    }

    /// <summary>
    /// Properties are set before the entry is added to both collections, because GetHashCode reads
    /// them; a null category throws.
    /// </summary>
    public Entry(Competitor competitor, Category category) {
        Competitor = competitor;
        Category = category;
        category.Entries.Add(this);
        Competitor.EntriesInCategories.Add(this);
    }

    public virtual Category Category { get; set; }
    public virtual Competitor Competitor { get; set; }
    public virtual DrawGroup DrawGroup { get; set; }
    public virtual int DrawGroupNumber { get; set; }
    public virtual Part DrawSubGroup { get; set; }

    public virtual EntryRankLegacy EntryRankLegacy { get; set; }
    public virtual string OsisId { get; set; }
    public virtual ISet<CompetitorResult> Results { get; set; } = new HashSet<CompetitorResult>();
    public virtual int SortOrder { get; set; }
    public virtual EntryStatus Status { get; set; }

    /// <summary>
    /// Two entries are equal when they point to the very same category and competitor objects; Id
    /// and other fields are ignored.
    /// </summary>
    public override bool Equals(object obj) {
        var entry = obj as Entry;
        if (entry == null)
            return false;
        return ReferenceEquals(entry.Category, Category) && ReferenceEquals(entry.Competitor, Competitor);
    }

    /// <summary>
    /// Takes the first result for the segment; only if a competitor is given and that result has
    /// one does it search again on both, which may return null. A first result without a competitor
    /// is returned as is.
    /// </summary>
    public virtual CompetitorResult GetCompetitorResult(Segment segment, Competitor competitor) {
        var result =
            Results.FirstOrDefault(result => Equals(result.ParentSegment, segment));
        if (competitor != null) {
            if (result?.Competitor != null) {
                result =
                    Results.FirstOrDefault(
                        result => Equals(result.ParentSegment, segment) && Equals(result.Competitor, competitor));
            }
        }
        return result;
    }

    public virtual IList<CompetitorResult> GetCompetitorResults(Segment segment) {
        return (Results.Where(result => Equals(result.ParentSegment, segment))).ToList();
    }

    /// <summary>
    /// Throws when Competitor or Category is still null, as after the parameterless constructor.
    /// </summary>
    public override int GetHashCode() {
        return Competitor.GetHashCode() + Category.GetHashCode();
    }

    /// <summary>
    /// An IRM status on a non-team entry. HasIrm below covers team entries. Active means no
    /// status.
    /// </summary>
    public virtual bool HasIndividualIrm() {
        return !Category.ParentEvent.IsTeamCompetition && Status != EntryStatus.Active;
    }

    public virtual bool HasIrm() {
        return Category.ParentEvent.IsTeamCompetition && Status != EntryStatus.Active;
    }
}
