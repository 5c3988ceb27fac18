/*
 * Maps the Competitor entity to the database with NHibernate's by-code mapping API. It sets up the
 * identifier and two string columns, plus sets of entries, music and coaches, and two one-to-one
 * links. Two ordered lists of planned elements are stored as value components in their own tables.
 * The mappings control which side writes each foreign key and which related rows are saved or
 * deleted along with the competitor.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes;

public class CompetitorMapping : ClassMapping<Competitor>
{
    public CompetitorMapping()
    {
        // The hi/lo generator lets NHibernate assign ids from reserved blocks, so a new competitor
        // has its id before any insert runs.
        Id(competitor => competitor.Id, mapper => mapper.Generator(Generators.HighLow));
        Property(x => x.CoachesString);
        Property(x => x.CoachesStringTv);
        // Inverse(true) leaves the Competitor_Id column to the entry side, so adding to this set
        // alone writes nothing. Cascade.None means saving a competitor never saves its entries.
        Set(c => c.EntriesInCategories, mapper =>
            {
                mapper.Cascade(Cascade.None);
                mapper.Key(keyMapper => { keyMapper.Column("Competitor_Id"); });
                mapper.Inverse(true);
            },
            relation => { relation.OneToMany(); });
        Set(competitor => competitor.MusicCollection, mapper =>
            {
                // Music items are saved and deleted with the competitor, and an item removed from
                // the set is deleted rather than left with a null key.
                mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                mapper.Inverse(false);
                mapper.Key(keyMapper =>
                {
                    keyMapper.Column("Competitor_Id");
                    keyMapper.Update(true);
                    // The key is nullable and updatable because the competitor side owns it and
                    // may set Competitor_Id in an update after the child row is inserted.
                    keyMapper.NotNullable(false);
                });
            },
            relation => { relation.OneToMany(); });
        Set(competitor => competitor.Coaches, mapper =>
            {
                // Coaches go through the Coach link table, which holds Competitor_Id and Person_Id
                // pairs; no cascade is set here.
                mapper.Table("Coach");
                mapper.Key(keyMapper => { keyMapper.Column("Competitor_Id"); });
            },
            relation => { relation.ManyToMany(mapper => { mapper.Column("Person_Id"); }); });
        OneToOne(mapper => mapper.Statistic, mapper =>
        {
            mapper.Cascade(Cascade.All);
            // The foreign key lives on the statistic row and points back through its Competitor
            // property.
            mapper.PropertyReference<Competitor>(statistic => statistic.Competitor);
        });
        OneToOne(mapper => mapper.University, mapper =>
        {
            mapper.Cascade(Cascade.All);
            mapper.PropertyReference<Competitor>(statistic => statistic.Competitor);
        });
        List(mapper => mapper.PlannedElementsShort, mapper =>
            {
                mapper.Table("PlannedElementShort");
                // Positions start at 1, so the first list element is stored with ElementNumber 1.
                mapper.Index(indexMapper =>
                {
                    indexMapper.Base(1);
                    indexMapper.Column("ElementNumber");
                });
                mapper.Inverse(false);
                mapper.Key(keyMapper => keyMapper.Column("Competitor_Id_Fk"));
            },
            relation => relation.Component(mapper =>
            {
                mapper.Class<PlannedElement>();
                mapper.Property(element => element.ElementGroup, propertyMapper => propertyMapper.Column("PlannedElementGroup"));
                mapper.Property(element => element.UnitName, propertyMapper => propertyMapper.Column("PlannedElementUnitName"));
                mapper.Property(element => element.Transition, propertyMapper => propertyMapper.Column("PlannedElementTransitionName"));
            }));
        // Uses the same columns and 1-based index as the short list, but stores rows in the
        // separate PlannedElementFree table.
        List(mapper => mapper.PlannedElementsFree, mapper =>
            {
                mapper.Table("PlannedElementFree");
                mapper.Index(indexMapper =>
                {
                    indexMapper.Base(1);
                    indexMapper.Column("ElementNumber");
                });
                mapper.Inverse(false);
                mapper.Key(keyMapper => keyMapper.Column("Competitor_Id_Fk"));
            },
            relation => relation.Component(mapper =>
            {
                mapper.Class<PlannedElement>();
                mapper.Property(element => element.ElementGroup, propertyMapper => propertyMapper.Column("PlannedElementGroup"));
                mapper.Property(element => element.UnitName, propertyMapper => propertyMapper.Column("PlannedElementUnitName"));
                mapper.Property(element => element.Transition, propertyMapper => propertyMapper.Column("PlannedElementTransitionName"));
            }));
    }
}
