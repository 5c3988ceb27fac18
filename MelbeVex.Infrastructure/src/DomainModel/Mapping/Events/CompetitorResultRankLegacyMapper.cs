/*
 * Maps the legacy rank record of a competitor result to the CompetitorResultRankLegacy table. It
 * stores rank, score, sort-order and qualification columns, a required link to its competitor
 * result, and a dictionary of skating component scores held in a child table.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events;

public class CompetitorResultRankLegacyMapper : ClassMapping<CompetitorResultRankLegacy>
{
    public CompetitorResultRankLegacyMapper()
    {
        // Ids come from NHibernate's hi/lo generator, so they are assigned in memory before insert
        // rather than by the database.
        this.Id(legacy => legacy.Id, mapper => { mapper.Generator(Generators.HighLow); });

        this.Table("CompetitorResultRankLegacy");

        this.Property(x => x.Rank);
        this.Property(x => x.InternalRank);
        this.Property(entry => entry.TotalScore);
        this.Property(entry => entry.SortOrder);
        this.Property(entry => entry.InternalSortOrder);
        this.Property(entry => entry.ComponentScore);
        this.Property(entry => entry.DeductionScore);
        this.Property(entry => entry.ElementScore);
        this.Property(entry => entry.QualifiedForNextRound);
        this.Property(entry => entry.InternalQualifiedForNextRound);
        this.Property(legacy => legacy.TeamPoints);

        this.ManyToOne(x => x.CompetitorResult, mapper =>
        {
            mapper.NotNullable(true);
            mapper.Column("CompetitorResult_Id");
        });

        // Each dictionary value becomes a row in the child table, keyed by this record's id, with
        // the value in its Score column. The cascade with orphan deletion saves, updates and
        // removes those rows along with this record.
        this.Map(x => x.SkatingComponents,
                      mapper =>
                      {
                          mapper.Table("CompetitorResultSkatingComponentsLegacy");
                          mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);

                          mapper.Key(keyMapper =>
                          {
                              keyMapper.Column("CompetitorResultRankLegacy_Id");
                              // The key column is written on insert and is never changed by a
                              // later update of the collection.
                              keyMapper.Update(false);
                          });
                      },
                      relation => { relation.Element(mapper => { mapper.Column("Score"); }); });
    }
}
