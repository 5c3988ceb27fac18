/*
 * Solo ice dance intermediate novice free skating rules on GeneralRule. They set no half time, a
 * performance of two and a half minutes, a three-minute warm-up, and a component table built from
 * the segment's factor.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._202425;

[FreeSkating(CategoryType.SoloIceDance, CategoryLevel.IntermediateNovice)]
public class FreeSkatingSoloIceDanceIntermediateNovice202425 : GeneralRule
{
    private readonly Segment _segment;

    public FreeSkatingSoloIceDanceIntermediateNovice202425(Segment segment) : base(segment)
    {
        _segment = segment;
    }

    public override decimal CreditForHighlight => 1.0m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    /// <summary>
    /// The arguments are hours, minutes and seconds, so this is 2 minutes 30 seconds, or 150
    /// seconds.
    /// </summary>
    public override TimeSpan? Performance => new(0, 2, 30);

    public override TimeSpan? WarmupGroup => new(0, 3, 0);

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        decimal factor = ComponentFactor.GetComponentFactor(_segment);

        // Only three of the five components carry weight; components 5 and 2 are zero.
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
