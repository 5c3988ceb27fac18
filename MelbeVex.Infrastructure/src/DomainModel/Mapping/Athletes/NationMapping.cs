/*
 * Maps Nation with its NOC code as the key; the Assigned generator means code must set NocCode
 * before saving.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes;

public class NationMapping : ClassMapping<Nation>
{
    public NationMapping()
    {
        this.Id(x => x.NocCode, mapper =>
        {
            mapper.Generator(NHibernate.Mapping.ByCode.Generators.Assigned);
        });
        this.Property(x => x.LongName);
        this.Property(x => x.SortCode);
    }
}
