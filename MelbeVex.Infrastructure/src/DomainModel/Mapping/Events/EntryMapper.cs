/*
 * Maps an Entry with its draw and sort columns, its required category and competitor, and the
 * results that point back at it. An optional legacy rank record is found through that record's own
 * Entry reference.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events;

public class EntryMapper : ClassMapping<Entry>
{
    public EntryMapper()
    {
        this.Id(entry => entry.Id, mapper => { mapper.Generator(Generators.HighLow); });
        this.Property(x => x.Status);

        this.Property(entry => entry.DrawGroup);
        this.Property(entry => entry.DrawGroupNumber);
        this.Property(entry => entry.DrawSubGroup);
        this.Property(entry => entry.OsisId);
        this.Property(entry => entry.SortOrder);

        this.ManyToOne(entryMapper => entryMapper.Category, oneMapper =>
        {
            oneMapper.NotNullable(true);
            oneMapper.Column("Category_Id");
        });

        this.ManyToOne(entryMapper => entryMapper.Competitor, oneMapper =>
        {
            oneMapper.NotNullable(true);
            oneMapper.Column("Competitor_Id");
            // The competitor is loaded lazily when accessed, without a proxy object standing in
            // for it.
            oneMapper.Lazy(LazyRelation.NoProxy);
        });

        this.Set(entry => entry.Results,
                 mapper =>
                 {
                     // Inverse means the results' own Entry_Id column decides membership, so
                     // changing this set alone writes nothing for that link.
                     mapper.Inverse(true);

                     mapper.Key(keyMapper => { keyMapper.Column("Entry_Id"); });
                 },
                 relation => { relation.OneToMany(); });

        this.OneToOne(mapper => mapper.EntryRankLegacy,
                      mapper =>
                      {
                          mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                          // The legacy rank is joined through its Entry property rather than a
                          // shared primary key, and the cascade saves and deletes it together with
                          // the entry.
                          mapper.PropertyReference<Entry>(timeSetting => timeSetting.Entry);
                      });
    }
}
