/*
 * Solo ice dance advanced novice free skating rules written directly on GeneralRule, so every
 * timing and the component table are set here. There is no half time, a three-minute performance
 * and a three-minute warm-up. Components 1, 3 and 4 are weighted by the segment's factor, and 5
 * and 2 by zero.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._202425;

[FreeSkating(CategoryType.SoloIceDance, CategoryLevel.AdvancedNovice)]
public class FreeSkatingSoloIceDanceAdvancedNovice202425 : GeneralRule
{
    private readonly Segment _segment;

    public FreeSkatingSoloIceDanceAdvancedNovice202425(Segment segment) : base(segment)
    {
        _segment = segment;
    }

    /// <summary>
    /// Highlight credit is fixed at 1.0.
    /// </summary>
    public override decimal CreditForHighlight => 1.0m;

    /// <summary>
    /// A zero span rather than null, so a half time is defined but has no length.
    /// </summary>
    public override TimeSpan? HalfTime => TimeSpan.Zero;

    public override TimeSpan? Performance => new(0, 3, 0);

    public override TimeSpan? WarmupGroup => new(0, 3, 0);

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        decimal factor = ComponentFactor.GetComponentFactor(_segment);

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
