/*
 * Maps each OutputInGroup entry with a hi/lo key, its per-output print settings as plain columns,
 * and a required Group reference.
 */
namespace MelbeVex.Infrastructure.DomainModel.Mapping.Print
{
    using MelbeVex.Infrastructure.DomainModel.Print;

    using NHibernate.Mapping.ByCode;
    using NHibernate.Mapping.ByCode.Conformist;

    public class OutputInGroupMapper : ClassMapping<OutputInGroup>
    {
        public OutputInGroupMapper()
        {
            Id(x => x.Id, mapper => mapper.Generator(Generators.HighLow));
            Property(x => x.OutputId);
            Property(x => x.NumberOfCopies);
            Property(x => x.Mode);
            Property(x => x.Distribute);
            Property(x => x.SortOrder);
            Property(x => x.ReOpen);

            // This reference writes groupid, the same column OutputGroupMapper uses as the key of
            // its inverse Outputs set, so setting Group is what links an entry to its group.
            ManyToOne(
                x => x.Group,
                mapper =>
                    {
                        mapper.NotNullable(true);
                        mapper.Column("groupid");
                    });
        }
    }
}
