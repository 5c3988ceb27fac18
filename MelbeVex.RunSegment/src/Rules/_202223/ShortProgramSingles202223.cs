/*
 * Applies to singles short programs at both junior and senior level, which the attribute combines
 * with bitwise OR. Everything comes from ShortProgramSingles201718 except the component weight
 * table.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._202223;

[ShortProgram(CategoryType.Men | CategoryType.Ladies, CategoryLevel.Junior | CategoryLevel.Senior)]
public class ShortProgramSingles202223(Segment segment) : _201718.ShortProgramSingles201718(segment)
{
    /// <summary>
    /// This is a separate capture of the segment for the overridden method, as base-class private
    /// fields are not reachable.
    /// </summary>
    private readonly Segment _segment = segment;

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // Components 1, 3 and 5 take the factor; 2 and 4 are weighted 0.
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
