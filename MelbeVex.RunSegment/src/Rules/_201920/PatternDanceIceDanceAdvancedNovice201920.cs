/*
 * Supplies ice dance pattern dance settings at advanced novice level. Besides the timings other
 * rules override, this class also sets AdditionalTime, GeneralSegmentFactor and the first and last
 * judging times. GetSkatingComponentRules weights components from the segment's factor and hands
 * them to CreateSegmentSkatingComponentRules. The newer advanced novice pattern dance class
 * derives from this one and changes only the component table.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201920;

[PatternDance(CategoryType.IceDance, CategoryLevel.AdvancedNovice)]
public class PatternDanceIceDanceAdvancedNovice201920(Segment segment) : GeneralRule(segment)
{
    /// <summary>
    /// The segment is kept for the factor lookup in GetSkatingComponentRules.
    /// </summary>
    private readonly Segment _segment = segment;

    public override AdditionalTime AdditionalTime => AdditionalTime.None;

    public override decimal CreditForHighlight => 1.0m;

    /// <summary>
    /// The value is 1.0 here, against 0.75 at intermediate novice and 0.5 at basic novice.
    /// </summary>
    public override decimal GeneralSegmentFactor => 1.0m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    public override TimeSpan? Performance => new TimeSpan(00, 1, 0);

    public override TimeSpan? WarmupGroup => new TimeSpan(00, 3, 0);

    /// <summary>
    /// First and last judging are both set to two minutes.
    /// </summary>
    public override TimeSpan? JudgingFirst => new TimeSpan(00, 2, 0);

    public override TimeSpan? JudgingLast => new TimeSpan(00, 2, 0);

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // Component 4 is weighted 0, and the other four share the factor.
        var components = new Dictionary<SkatingComponent, decimal>
        {
            { SkatingComponent.SkatingComponent1, factor },
            { SkatingComponent.SkatingComponent4, decimal.Zero },
            { SkatingComponent.SkatingComponent5, factor },
            { SkatingComponent.SkatingComponent3, factor },
            { SkatingComponent.SkatingComponent2, factor }
        };
        return CreateSegmentSkatingComponentRules(components);
    }
}
