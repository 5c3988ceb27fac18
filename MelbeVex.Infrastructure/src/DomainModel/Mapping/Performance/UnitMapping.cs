/*
 * Maps a program element unit: a HighLow id, plain columns for its element data and recording
 * flags, and a one-to-one legacy score that is saved and deleted with the unit.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance;

public class UnitMapping : ClassMapping<Infrastructure.DomainModel.Performance.Unit>
{
    public UnitMapping()
    {
        Id(x => x.Id, mapper => mapper.Generator(Generators.HighLow));
        Property(x => x.ElementName);
        Property(x => x.IsSecondHalf);
        Property(x => x.ExecutionTime);
        Property(x => x.Info);
        Property(x => x.Info1);
        Property(x => x.StartRecording);
        Property(x => x.StopRecording);
        Property(x => x.HasChanged);
        Property(x => x.HasChangedJudgeIceDance);
        Property(x => x.FallIn);
        OneToOne(mapper => mapper.UnitScoreLegacy, mapper =>
        {
            mapper.Cascade(Cascade.All);
            // The one-to-one is matched through a referenced Unit property rather than by a shared
            // primary key.
            mapper.PropertyReference<Infrastructure.DomainModel.Performance.Unit>(timeSetting => timeSetting.Unit);
        });
    }
}
