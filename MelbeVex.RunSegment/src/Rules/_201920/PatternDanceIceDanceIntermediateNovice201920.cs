/*
 * Supplies ice dance pattern dance settings at intermediate novice level, matching the basic
 * novice timings but with a GeneralSegmentFactor between basic and advanced.
 * GetSkatingComponentRules builds the component weights from the segment's factor. The newer
 * intermediate novice pattern dance class inherits these values and overrides only that method.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201920;

[PatternDance(CategoryType.IceDance, CategoryLevel.IntermediateNovice)]
public class PatternDanceIceDanceIntermediateNovice201920(Segment segment) : GeneralRule(segment)
{
    /// <summary>
    /// The segment is kept for GetSkatingComponentRules, which needs it after construction.
    /// </summary>
    private readonly Segment _segment = segment;

    public override AdditionalTime AdditionalTime => AdditionalTime.None;

    public override decimal CreditForHighlight => 1.0m;

    /// <summary>
    /// At 0.75, this sits between basic novice at 0.5 and advanced novice at 1.0.
    /// </summary>
    public override decimal GeneralSegmentFactor => 0.75m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    public override TimeSpan? Performance => new TimeSpan(00, 1, 0);

    public override TimeSpan? WarmupGroup => new TimeSpan(00, 3, 0);

    /// <summary>
    /// Each judging time is two minutes, the same as at the other pattern dance levels.
    /// </summary>
    public override TimeSpan? JudgingFirst => new TimeSpan(00, 2, 0);

    public override TimeSpan? JudgingLast => new TimeSpan(00, 2, 0);

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // The weights match basic novice: components 1 to 3 carry the factor, and components 4 and
        // 5 get 0.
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
