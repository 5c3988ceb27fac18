/*
 * Maps ConfigurationInformation to a table of Keyword and Value columns, with its id drawn from
 * NHibernate's HighLow generator.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance
{
	public class ConfigurationInformationMapper : ClassMapping<DomainModel.Performance.ConfigurationInformation>
	{
        public ConfigurationInformationMapper()
         {
             Id(x => x.Id, map => map.Generator(Generators.HighLow));
             Property(x => x.Keyword);
             Property(x => x.Value);
        }      
    }
}
