/*
 * Maps the ODF competition entity for NHibernate: a HighLow id, two code columns and a required,
 * unique link to its competition setting.
 */
using MelbeVex.Infrastructure.DomainModel.Odf;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Odf;

public class OdfCompetitionMapping : ClassMapping<OdfCompetition>
{
    public OdfCompetitionMapping()
    {
        Id(competitor => competitor.Id, mapper => mapper.Generator(Generators.HighLow));
        ManyToOne(x => x.CompetitionSetting, mapper =>
        {
            // The unique foreign key lets each competition setting back at most one ODF
            // competition.
            mapper.Unique(true);
            mapper.NotNullable(true);
            mapper.Column("CompetitionSetting_Id");
        });
        Property(x => x.CompetitionCode);
        Property(x => x.VenueCode);
    }
}
