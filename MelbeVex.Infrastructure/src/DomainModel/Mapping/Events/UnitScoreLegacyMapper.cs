/*
 * Maps UnitScoreLegacy to its own table: four score values plus a required reference to the Unit
 * they belong to.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events
{
    public class UnitScoreLegacyMapper : ClassMapping<UnitScoreLegacy>
    {
        public UnitScoreLegacyMapper()
        {
            Table("UnitScoreLegacy");

            Id(timeSetting => timeSetting.Id,
               mapper => mapper.Generator(NHibernate.Mapping.ByCode.Generators.HighLow));

			Property(x => x.BaseValue);
			Property(x => x.BaseValueWithBonus);
			Property(x => x.Goe);
			Property(x => x.Score);
			ManyToOne(x => x.Unit, entryMapper =>
			{
				entryMapper.NotNullable(true);
				entryMapper.Column("Unit_Id");
				// Names the target entity type explicitly, and Unit_Id must always be set.
				entryMapper.Class(typeof(Unit));
			});
        }
    }
}
