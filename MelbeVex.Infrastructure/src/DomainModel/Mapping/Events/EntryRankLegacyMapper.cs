/*
 * Maps an entry's legacy rank, category points and sort order to the EntryRankLegacy table. Its
 * required Entry_Id link is the column that EntryMapper's one-to-one uses to find it.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events;

public class EntryRankLegacyMapper : ClassMapping<EntryRankLegacy>
{
    public EntryRankLegacyMapper()
    {
        this.Table("EntryRankLegacy");

        this.Id(timeSetting => timeSetting.Id, mapper => { mapper.Generator(Generators.HighLow); });

        this.Property(x => x.Rank);
        this.Property(entry => entry.CategoryPoints);
        this.Property(entry => entry.SortOrder);

        this.ManyToOne(entryMapper => entryMapper.Entry, oneMapper =>
        {
            oneMapper.NotNullable(true);
            oneMapper.Column("Entry_Id");

            // The association's target class is set explicitly to Entry.
            oneMapper.Class(typeof(Entry));
        });
    }
}
