/*
 * Maps SegmentSchedule with a hi/lo key, its timing, count and calculation-mode settings as plain
 * columns, a required Segment reference, and two dictionaries kept in separate tables.
 * IceResurfacings and WarmupGroups each store one row per dictionary entry, linked back through
 * SegmentSchedule_Id, with the entry's key in Idx and its value in a named column.
 */
namespace MelbeVex.Infrastructure.DomainModel.Mapping.Schedule
{
    using MelbeVex.Infrastructure.DomainModel.Competition;
    using MelbeVex.Infrastructure.DomainModel.TimeSchedule;

    using NHibernate.Mapping.ByCode;
    using NHibernate.Mapping.ByCode.Conformist;

    public class SegmentScheduleMapper : ClassMapping<SegmentSchedule>
    {
        public SegmentScheduleMapper()
        {
            Id(timeSetting => timeSetting.Id, mapper => mapper.Generator(Generators.HighLow));
            Property(x => x.IntroductionWarmupGroup);
            Property(x => x.WarmupGroup);
            Property(x => x.IntroductionPerformance);
            Property(x => x.Performance);
            Property(x => x.JudgingFirst);
            Property(x => x.JudgingLast);
            Property(x => x.ExtraTime);
            Property(x => x.StartExtraTimeFromWarmupGroup);
            Property(x => x.VictoryCeremony);
            Property(x => x.IsStartTimeFixed);
            Property(x => x.JudgingDuringWarmupGroup);
            Property(x => x.EndTime);
            Property(x => x.MaxParticipants);
            Property(x => x.WarmupGroupCalcMode);
            Property(x => x.FirstSkaterInWarmupGroup);
            Property(x => x.MaxParticipantCalcMode);
            Property(x => x.IceResurfacingCalcMode);
            Property(x => x.IceResurfacing);
            // Each IceResurfacing row holds one dictionary entry: Idx is the key and
            // ResurfacingTime the value, grouped per schedule by SegmentSchedule_Id.
            Map(
                setting => setting.IceResurfacings,
                mapper =>
                    {
                        mapper.Table("IceResurfacing");
                        mapper.Cascade(Cascade.All);
                        mapper.Key(keyMapper => { keyMapper.Column("SegmentSchedule_Id"); });
                    },
                keymap => { keymap.Element(mapper => mapper.Column("Idx")); },
                elementMap => { elementMap.Element(mapper => mapper.Column("ResurfacingTime")); });
            // Segment_Id is required, so a schedule cannot be saved without its segment.
            ManyToOne(x => x.Segment, mapper =>
                {
                    mapper.NotNullable(true);
                    mapper.Column("Segment_Id");
                });
            // Uses the same layout as IceResurfacings, but in the WarmupGroup table with
            // CompetitorCount as the value. For example, an entry with key 2 and value 6 becomes a
            // row with Idx 2 and CompetitorCount 6.
            Map(
                setting => setting.WarmupGroups,
                mapper =>
                    {
                        mapper.Table("WarmupGroup");
                        mapper.Cascade(Cascade.All);
                        mapper.Key(keyMapper => { keyMapper.Column("SegmentSchedule_Id"); });
                    },
                keymap => { keymap.Element(mapper => mapper.Column("Idx")); },
                elementMap => { elementMap.Element(mapper => mapper.Column("CompetitorCount")); });
        }
    }
}
