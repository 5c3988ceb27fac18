/*
 * Solo ice dance basic novice pattern dance rules on GeneralRule that fix every timing here: a
 * one-minute performance, two minutes each for JudgingFirst and JudgingLast, a three-minute
 * warm-up, and no half time or additional time. The component table is built from the segment's
 * factor.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._202425;

[PatternDance(CategoryType.SoloIceDance, CategoryLevel.BasicNovice)]
public class PatternDanceSoloIceDanceBasicNovice202425 : GeneralRule
{
    private readonly Segment _segment;

    public PatternDanceSoloIceDanceBasicNovice202425(Segment segment) : base(segment)
    {
        _segment = segment;
    }

    public override AdditionalTime AdditionalTime => AdditionalTime.None;

    public override decimal CreditForHighlight => 1.0m;

    /// <summary>
    /// Half weight, the lowest general segment factor of the three solo pattern dance levels.
    /// </summary>
    public override decimal GeneralSegmentFactor => 0.5m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    public override TimeSpan? JudgingFirst => new(0, 2, 0);

    public override TimeSpan? JudgingLast => new(0, 2, 0);

    public override TimeSpan? Performance => new(0, 1, 0);

    public override TimeSpan? WarmupGroup => new(0, 3, 0);

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        decimal factor = ComponentFactor.GetComponentFactor(_segment);

        // With a factor of 1.5, components 1, 3 and 4 map to 1.5, and components 5 and 2 map to 0.
        var componentFactors = new Dictionary<SkatingComponent, decimal>
        {
            { SkatingComponent.SkatingComponent1, factor },
            { SkatingComponent.SkatingComponent3, factor },
            { SkatingComponent.SkatingComponent4, factor },
            { SkatingComponent.SkatingComponent5, 0.0m },
            { SkatingComponent.SkatingComponent2, 0.0m }
        };

        return CreateSegmentSkatingComponentRules(componentFactors);
    }
}
