/*
 * Maps Ceremony to an explicitly named table with hi/lo ids and three plain columns. Its
 * competition link uses the same Competition_Id column name as Category's parent event.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events {
	public class CeremonyMapper : ClassMapping<Ceremony> {
		public CeremonyMapper() {
			base.Table("Ceremony");
			Id(ceremony => ceremony.Id, mapper => mapper.Generator(Generators.HighLow));
			Property(ceremony => ceremony.Name);
			Property(ceremony => ceremony.StartDateTime);
			Property(ceremony => ceremony.EndDateTime);
			ManyToOne(x => x.CompetitionEvent, mapper => {
				mapper.Class(typeof(CompetitionEvent));
				mapper.Column("Competition_Id");
			});
		}
	}
}
