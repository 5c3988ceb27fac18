/*
 * Supplies ice dance pattern dance settings at basic novice level, with the same timings as the
 * other pattern dance levels here but the lowest GeneralSegmentFactor. GetSkatingComponentRules
 * weights components from the segment's factor for CreateSegmentSkatingComponentRules. The newer
 * basic novice pattern dance class inherits these timings and replaces only the weight table.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201920;

[PatternDance(CategoryType.IceDance, CategoryLevel.BasicNovice)]
public class PatternDanceIceDanceBasicNovice201920(Segment segment) : GeneralRule(segment)
{
    /// <summary>
    /// The segment is stored so the factor can be read later in GetSkatingComponentRules.
    /// </summary>
    private readonly Segment _segment = segment;

    public override AdditionalTime AdditionalTime => AdditionalTime.None;

    public override decimal CreditForHighlight => 1.0m;

    /// <summary>
    /// At 0.5, this is half the 1.0 set for advanced novice.
    /// </summary>
    public override decimal GeneralSegmentFactor => 0.5m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    public override TimeSpan? Performance => new TimeSpan(00, 1, 0);

    /// <summary>
    /// Three minutes of warm-up are set for a one-minute performance.
    /// </summary>
    public override TimeSpan? WarmupGroup => new TimeSpan(00, 3, 0);

    public override TimeSpan? JudgingFirst => new TimeSpan(00, 2, 0);

    public override TimeSpan? JudgingLast => new TimeSpan(00, 2, 0);

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // Components 1, 2 and 3 carry the factor; components 4 and 5 are weighted 0.
        var components = new Dictionary<SkatingComponent, decimal>
        {
            { SkatingComponent.SkatingComponent1, factor },
            { SkatingComponent.SkatingComponent4, decimal.Zero },
            { SkatingComponent.SkatingComponent5, decimal.Zero },
            { SkatingComponent.SkatingComponent3, factor },
            { SkatingComponent.SkatingComponent2, factor }
        };
        return CreateSegmentSkatingComponentRules(components);
    }
}
