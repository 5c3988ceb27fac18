/*
 * Maps Validation for NHibernate in the same shape as SetupMapping: Name as the caller-assigned
 * key, with Version and Title as plain columns.
 */
using MelbeVex.Infrastructure.DomainModel.Validator;
using NHibernate;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Validator;

public class ValidationMapping : ClassMapping<Validation>
{
    public ValidationMapping()
    {
        Id(validation => validation.Name, mapper => mapper.Generator(NHibernate.Mapping.ByCode.Generators.Assigned));
        Property(validation => validation.Version);
        Property(validation => validation.Title);
        // StringClob with the maximum length stores Content as a text large object rather than a
        // length-limited string column.
        Property(validation => validation.Content, mapper =>
        {
            mapper.Type(NHibernateUtil.StringClob);
            mapper.Length(int.MaxValue);
        });
    }
}
