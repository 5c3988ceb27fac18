/*
 * Inherits the intermediate novice pattern dance timings and GeneralSegmentFactor, and overrides
 * only the component weights. Component 5 gains the factor and component 2 drops to 0.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._202223;

[PatternDance(CategoryType.IceDance, CategoryLevel.IntermediateNovice)]
public class PatternDanceIceDanceIntermediateNovice202223(Segment segment) : _201920.PatternDanceIceDanceIntermediateNovice201920(segment)
{
    /// <summary>
    /// The segment is captured again because the base class's field is private to it.
    /// </summary>
    private readonly Segment _segment = segment;

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // The table is identical to the other two pattern dance levels in this group: components
        // 1, 3 and 5 are weighted, and 2 and 4 are 0.
        var components = new Dictionary<SkatingComponent, decimal>
        {
            { SkatingComponent.SkatingComponent1, factor },
            { SkatingComponent.SkatingComponent3, factor },
            { SkatingComponent.SkatingComponent5, factor },
            { SkatingComponent.SkatingComponent2, decimal.Zero },
            { SkatingComponent.SkatingComponent4, decimal.Zero }
        };
        return CreateSegmentSkatingComponentRules(components);
    }
}
