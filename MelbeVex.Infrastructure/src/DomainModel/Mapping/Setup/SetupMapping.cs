/*
 * Maps Parameters.Setup for NHibernate with Name as the key, Version and Title as plain columns
 * and Content as a large text column.
 */
using MelbeVex.Infrastructure.DomainModel.Parameters;
using NHibernate;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Setup;

public class SetupMapping : ClassMapping<Parameters.Setup>
{
    public SetupMapping()
    {
        // The Assigned generator means Name must be set before saving, since nothing generates it.
        Id(validation => validation.Name, mapper => mapper.Generator(NHibernate.Mapping.ByCode.Generators.Assigned));
        Property(validation => validation.Version);
        Property(validation => validation.Title);
        Property(validation => validation.Content, mapper =>
        {
            mapper.Type(NHibernateUtil.StringClob);
            mapper.Length(int.MaxValue);
        });
    }
}
