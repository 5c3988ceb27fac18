/*
 * Keeps the advanced novice short program timings from the earlier class and replaces only the
 * component weights. Component 2, which carried the factor there, is now weighted 0.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._202223;

[ShortProgram(CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs, CategoryLevel.AdvancedNovice)]
public class ShortProgramSinglesAndPairsAdvancedNovice202223(Segment segment) : _201920.ShortProgramSinglesAndPairsAdvancedNovice201920(segment)
{
    /// <summary>
    /// The segment is held here for the override, since the base class's field is private.
    /// </summary>
    private readonly Segment _segment = segment;

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // Only components 1, 3 and 5 carry the factor, leaving three weighted components instead
        // of four.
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
