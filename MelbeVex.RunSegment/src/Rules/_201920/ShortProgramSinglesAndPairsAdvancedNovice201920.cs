/*
 * Supplies short program settings for singles and pairs at advanced novice level, for all three
 * category types the attribute combines. The timings are fixed GeneralRule overrides.
 * GetSkatingComponentRules builds weights from the segment's factor for
 * CreateSegmentSkatingComponentRules. The newer advanced novice short program class derives from
 * this one.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201920;

[ShortProgram(CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs, CategoryLevel.AdvancedNovice)]
public class ShortProgramSinglesAndPairsAdvancedNovice201920(Segment segment) : GeneralRule(segment)
{
    /// <summary>
    /// The segment is stored for the later factor lookup.
    /// </summary>
    private readonly Segment _segment = segment;

    public override decimal CreditForHighlight => 1.0m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    /// <summary>
    /// Two minutes twenty seconds, shorter than the three minutes set for advanced novice free
    /// skating.
    /// </summary>
    public override TimeSpan? Performance => new TimeSpan(00, 2, 20);

    public override TimeSpan? WarmupGroup => new TimeSpan(00, 4, 0);
    
    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // Component 4 is weighted 0 and the remaining four share the factor.
        var components = new Dictionary<SkatingComponent, decimal>
        {
            { SkatingComponent.SkatingComponent1, factor },
            { SkatingComponent.SkatingComponent4, decimal.Zero },
            { SkatingComponent.SkatingComponent5, factor },
            { SkatingComponent.SkatingComponent3, factor },
            { SkatingComponent.SkatingComponent2, factor }
        };
        return CreateSegmentSkatingComponentRules(components);
    }
}
