/*
 * Supplies pairs free skating settings at basic novice level by overriding GeneralRule members
 * with fixed timings and a component weight table. GetSkatingComponentRules reads the segment's
 * factor once and hands the weights to the inherited CreateSegmentSkatingComponentRules.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201920;

[FreeSkating(CategoryType.Pairs, CategoryLevel.BasicNovice)]
public class FreeSkatingPairsBasicNovice201920(Segment segment) : GeneralRule(segment)
{
    /// <summary>
    /// The constructor's segment is kept here so GetSkatingComponentRules can read the factor
    /// later; the same value also goes to GeneralRule.
    /// </summary>
    private readonly Segment _segment = segment;

    public override decimal CreditForHighlight => 1.0m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    public override TimeSpan? Performance => new TimeSpan(00, 3, 0);

    public override TimeSpan? WarmupGroup => new TimeSpan(00, 4, 0);
    
    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // Only components 1 and 3 get the factor. A factor of 1.5 gives them 1.5 each and the
        // other three 0.
        var components = new Dictionary<SkatingComponent, decimal>
        {
            { SkatingComponent.SkatingComponent1, factor },
            { SkatingComponent.SkatingComponent4, decimal.Zero },
            { SkatingComponent.SkatingComponent5, decimal.Zero },
            { SkatingComponent.SkatingComponent3, factor },
            { SkatingComponent.SkatingComponent2, decimal.Zero }
        };
        return CreateSegmentSkatingComponentRules(components);
    }
}
