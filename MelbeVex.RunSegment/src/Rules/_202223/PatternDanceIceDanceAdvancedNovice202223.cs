/*
 * Reuses every advanced novice pattern dance setting from the earlier class and replaces only the
 * component weight table. Component 2 now drops to 0 beside component 4.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._202223;

[PatternDance(CategoryType.IceDance, CategoryLevel.AdvancedNovice)]
public class PatternDanceIceDanceAdvancedNovice202223(Segment segment) : _201920.PatternDanceIceDanceAdvancedNovice201920(segment)
{
    /// <summary>
    /// The base class's field is private and so not visible here, so the segment is captured again
    /// for this override.
    /// </summary>
    private readonly Segment _segment = segment;

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // Components 1, 3 and 5 carry the factor; 2 and 4 get 0.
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
