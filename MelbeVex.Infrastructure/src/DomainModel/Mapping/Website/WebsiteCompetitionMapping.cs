/*
 * Maps WebsiteCompetition for NHibernate: a HighLow Id, a required link to CompetitionSetting
 * through column CompetitionSetting_Id, and the BiosLinkActivator flag as a column.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Website;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Website;

public class WebsiteCompetitionMapping : ClassMapping<WebsiteCompetition>
{
    public WebsiteCompetitionMapping()
    {
        Id(x => x.Id, mapper => mapper.Generator(Generators.HighLow));
        ManyToOne(x => x.CompetitionSetting, mapper =>
        {
            // Unique plus not-null means every website row has a setting and no setting has two
            // rows.
            mapper.Unique(true);
            mapper.NotNullable(true);
            mapper.Column("CompetitionSetting_Id");
        });
        Property(x => x.BiosLinkActivator);
    }
}
