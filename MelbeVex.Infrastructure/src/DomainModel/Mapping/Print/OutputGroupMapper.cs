/*
 * Maps OutputGroup with a hi/lo key and a name, and its Outputs set as a one-to-many of
 * OutputInGroup rows linked through the groupid column.
 */
namespace MelbeVex.Infrastructure.DomainModel.Mapping.Print
{
    using MelbeVex.Infrastructure.DomainModel.Print;

    using NHibernate.Mapping.ByCode;
    using NHibernate.Mapping.ByCode.Conformist;

    public class OutputGroupMapper : ClassMapping<OutputGroup>
    {
        public OutputGroupMapper()
        {
            Id(x => x.Id, mapper => mapper.Generator(Generators.HighLow));
            Property(x => x.Name);

            Set(
                group => group.Outputs,
                mapper =>
                    {
                        // With DeleteOrphans, removing an entry from Outputs deletes that entry's
                        // row instead of only unlinking it.
                        mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                        mapper.OrderBy(output => output.Id);
                        // Inverse leaves groupid to the child's Group reference, so an added entry
                        // is linked only if its Group is also set.
                        mapper.Inverse(true);
                        mapper.Key(
                            keyMapper =>
                                {
                                    keyMapper.Column("groupid");
                                    keyMapper.Update(true);
                                    keyMapper.NotNullable(false);
                                });
                    },
                relation => relation.OneToMany(mapper => mapper.Class(typeof(OutputInGroup))));
        }
    }
}
