/*
 * Supplies singles and pairs free skating settings at advanced novice level, shared by the three
 * category types the attribute combines. The class overrides GeneralRule timings and builds a
 * component weight table from the segment's factor, then passes the table to
 * CreateSegmentSkatingComponentRules.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201920;

[FreeSkating(CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs, CategoryLevel.AdvancedNovice)]
public class FreeSkatingSinglesAndPairsAdvancedNovice201920(Segment segment) : GeneralRule(segment)
{
    /// <summary>
    /// The segment is stored for GetSkatingComponentRules, which needs it after construction.
    /// </summary>
    private readonly Segment _segment = segment;

    public override decimal CreditForHighlight => 1.0m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    public override TimeSpan? Performance => new TimeSpan(00, 3, 0);

    /// <summary>
    /// The warm-up is five minutes against three minutes of performance.
    /// </summary>
    public override TimeSpan? WarmupGroup => new TimeSpan(00, 5, 0);
    
    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // Four of the five components share the factor; component 4 alone is weighted 0.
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
