/*
 * Maps LanrotroApiSettings to the LanrotroApiSettings table, with a caller-assigned Id and two
 * optional key columns.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Competition
{
    public class LanrotroApiSettingsMapping : ClassMapping<LanrotroApiSettings>
    {
        public LanrotroApiSettingsMapping()
        {
            Table("LanrotroApiSettings");

            Id(x => x.Id, mapper =>
            {
                mapper.Column("Id");
                // NHibernate does not generate this Id, so it must be set before the entity is
                // saved.
                mapper.Generator(NHibernate.Mapping.ByCode.Generators.Assigned);
            });

            Property(x => x.ApiKey, mapper =>
            {
                mapper.Column("ApiKey");
                mapper.Length(255);
                // Length 255 sizes the generated column, and NotNullable(false) allows null when
                // no key is stored.
                mapper.NotNullable(false);
            });

            Property(x => x.ResultsApiKey, mapper =>
            {
                mapper.Column("ResultsApiKey");
                mapper.Length(255);
                mapper.NotNullable(false);
            });
        }
    }
}
