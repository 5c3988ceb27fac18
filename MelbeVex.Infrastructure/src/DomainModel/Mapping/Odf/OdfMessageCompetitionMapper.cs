/*
 * Maps the competition-linked message type as an NHibernate joined subclass, whose table holds
 * only the competition settings reference, keyed by the base row's Id.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Odf
{
	public class OdfMessageCompetitionMapper : JoinedSubclassMapping<OdfMessageCompetition>
	{
		public OdfMessageCompetitionMapper()
		{
			Table("OdfMessageCompetition");

			Key(mapper => mapper.Column("Id"));

			ManyToOne(message => message.CompetitionSettings, mapper => mapper.Column("CompetitionSetting_Id"));
		}
	}
}
