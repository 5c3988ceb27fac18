/*
 * Supplies singles free skating settings at intermediate novice level by overriding GeneralRule
 * timings with fixed values. GetSkatingComponentRules builds a per-component weight table from the
 * segment's factor and passes it to CreateSegmentSkatingComponentRules.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201920;

[FreeSkating(CategoryType.Men | CategoryType.Ladies, CategoryLevel.IntermediateNovice)]
public class FreeSkatingSinglesIntermediateNovice201920(Segment segment) : GeneralRule(segment)
{
    /// <summary>
    /// The segment is stored so the component factor can be read when the rules are requested.
    /// </summary>
    private readonly Segment _segment = segment;

    public override decimal CreditForHighlight => 1.0m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    public override TimeSpan? Performance => new TimeSpan(00, 3, 0);

    public override TimeSpan? WarmupGroup => new TimeSpan(00, 5, 0);
    
    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // Components 1, 3 and 5 carry the factor while 2 and 4 get 0. This is one more weighted
        // component than basic novice.
        var components = new Dictionary<SkatingComponent, decimal>
        {
            { SkatingComponent.SkatingComponent1, factor },
            { SkatingComponent.SkatingComponent4, decimal.Zero },
            { SkatingComponent.SkatingComponent5, factor },
            { SkatingComponent.SkatingComponent3, factor },
            { SkatingComponent.SkatingComponent2, decimal.Zero }
        };
        return CreateSegmentSkatingComponentRules(components);
    }
}
