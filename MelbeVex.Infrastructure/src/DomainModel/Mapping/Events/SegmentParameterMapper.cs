/*
 * Maps SegmentParameter as an entity with hi/lo ids, a required Segment and two owned lists, one
 * of skating components and one of deductions. The scoring factors are plain columns, and three of
 * them are non-nullable with schema defaults. Cascades carry saves and deletes from the parameter
 * down to its children, and each child row holds the parameter's id in SegmentParameter_Id.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events
{
    public class SegmentParameterMapper : ClassMapping<SegmentParameter>
    {
        public SegmentParameterMapper()
        {
            // HighLow hands out ids from reserved blocks, so an id is known before insert without
            // a database round trip per row.
            Id(parameter => parameter.Id,
               mapper => mapper.Generator(NHibernate.Mapping.ByCode.Generators.HighLow));

            Property(parameter => parameter.AdditionalTime);

            Property(parameter => parameter.CreditForHighlight);

            Property(parameter => parameter.GeneralComponentFactor);
            Property(parameter => parameter.GeneralSegmentFactor,
                mapper =>
                {
                    mapper.NotNullable(true);
                    // The default only shapes the generated schema, since rows NHibernate inserts
                    // always carry the property's value.
                    mapper.Column(columnMapper => columnMapper.Default(1));
                });
            Property(parameter => parameter.RepetitionFactor,
                mapper =>
                {
                    mapper.NotNullable(true);
                    mapper.Column(columnMapper => columnMapper.Default(0.7M));
                });
            Property(parameter => parameter.SequenceFactor,
                mapper =>
                {
                    mapper.NotNullable(true);
                    mapper.Column(columnMapper => columnMapper.Default(0.8M));
                });
            Property(parameter => parameter.VarietyBonus);

            Property(parameter => parameter.NumberOfJudges);
            Property(parameter => parameter.Priority);
            ManyToOne(parameter => parameter.Segment,
                mapper =>
                {
                    mapper.NotNullable(true);
                    mapper.Column("Segment_Id");
                });

            // Inverse(false) makes this side own the link, so the foreign key is written from the
            // collection.
            List(parameter => parameter.SegmentSkatingComponents,
                mapper =>
                {
                    // With DeleteOrphans, removing a component from the list deletes its row
                    // rather than only unlinking it.
                    mapper.Cascade(NHibernate.Mapping.ByCode.Cascade.All |
                                   NHibernate.Mapping.ByCode.Cascade.DeleteOrphans);
                    mapper.Inverse(false);
                    mapper.Key(keyMapper =>
                    {
                        keyMapper.Column("SegmentParameter_Id");
                        // The key is written with the child's insert and is never re-pointed by a
                        // later update.
                        keyMapper.Update(false);
                        keyMapper.NotNullable(true);
                    });
                }, relation => relation.OneToMany(mapper => mapper.NotFound(NHibernate.Mapping.ByCode.NotFoundMode.Ignore)));

            // Deductions follow the same ownership rules, and NotFound Ignore skips a missing
            // referenced row instead of failing the load.
            List(parameter => parameter.SegmentDeductions,
                mapper =>
                {
                    mapper.Cascade(NHibernate.Mapping.ByCode.Cascade.All |
                                   NHibernate.Mapping.ByCode.Cascade.DeleteOrphans);
                    mapper.Inverse(false);
                    mapper.Key(keyMapper =>
                    {
                        keyMapper.Column("SegmentParameter_Id");
                        keyMapper.Update(false);
                        keyMapper.NotNullable(true);
                    });
                }, relation => relation.OneToMany(mapper => mapper.NotFound(NHibernate.Mapping.ByCode.NotFoundMode.Ignore)));
        }
    }
}
