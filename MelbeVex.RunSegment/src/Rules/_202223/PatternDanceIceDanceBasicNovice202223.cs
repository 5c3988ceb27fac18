/*
 * Inherits the basic novice pattern dance timings and GeneralSegmentFactor, and replaces only the
 * component weights. Component 5 gains the factor and component 2 drops to 0.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._202223;

[PatternDance(CategoryType.IceDance, CategoryLevel.BasicNovice)]
public class PatternDanceIceDanceBasicNovice202223(Segment segment) : _201920.PatternDanceIceDanceBasicNovice201920(segment)
{
    /// <summary>
    /// The base class keeps its segment in a private field, so this class keeps its own copy for
    /// the override.
    /// </summary>
    private readonly Segment _segment = segment;

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // With a factor of 2.0, components 1, 3 and 5 get 2.0 each and 2 and 4 get 0.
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
