/*
 * Maps an official's role in a competition setting, linking one required person to one required
 * setting under a named function.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes;

public class OfficialInCompetitionMapping : ClassMapping<OfficialInCompetition>
{
    public OfficialInCompetitionMapping()
    {
        this.Id(x => x.Id, mapper =>
        {
            mapper.Generator(NHibernate.Mapping.ByCode.Generators.HighLow);
        });
        // Function is stored as OfficialFunction and, with the setting and person columns, forms
        // one unique key, so a person holds a given function at most once per setting.
        this.Property(x => x.Function, mapper =>
        {
            mapper.Column("OfficialFunction");
            mapper.UniqueKey("OfficialInCompetition_Unique_Key");
        });
        this.ManyToOne(x => x.CompetitionSetting, mapper =>
        {
            mapper.NotNullable(true);
            mapper.Column("CompetitionSetting_Id");
            mapper.UniqueKey("OfficialInCompetition_Unique_Key");
        });
        this.ManyToOne(map => map.Person, mapper =>
        {
            mapper.NotNullable(true);
            mapper.Column("Person_Id");
            mapper.UniqueKey("OfficialInCompetition_Unique_Key");
        });
    }
}
