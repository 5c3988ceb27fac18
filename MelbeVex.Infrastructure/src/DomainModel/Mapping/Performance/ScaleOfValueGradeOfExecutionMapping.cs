/*
 * Maps a scale of values for grades of execution with a HighLow id and five value columns.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance;

public class ScaleOfValueGradeOfExecutionMapping : ClassMapping<Infrastructure.DomainModel.Performance.ScaleOfValueGradeOfExecution>
{
    public ScaleOfValueGradeOfExecutionMapping()
    {
        Id(x => x.Id, mapper => mapper.Generator(Generators.HighLow));
        // All five columns share one unique key, so no two rows may hold the same five values,
        // while rows matching in fewer columns are allowed.
        Property(x => x.One, map => map.UniqueKey("OneScaleOfValue"));
        Property(x => x.Two, map => map.UniqueKey("OneScaleOfValue"));
        Property(x => x.Three, map => map.UniqueKey("OneScaleOfValue"));
        Property(x => x.Four, map => map.UniqueKey("OneScaleOfValue"));
        Property(x => x.Five, map => map.UniqueKey("OneScaleOfValue"));
    }
}
