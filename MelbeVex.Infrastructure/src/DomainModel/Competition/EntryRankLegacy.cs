/*
 * Plain persisted record of an entry's rank, category points and sort order.
 */
namespace MelbeVex.Infrastructure.DomainModel.Competition;

public class EntryRankLegacy : DomainObject<int> {
    public virtual decimal CategoryPoints { get; set; }
    public virtual Entry Entry { get; set; }
    public virtual int Rank { get; set; }
    public virtual int SortOrder { get; set; }
}
