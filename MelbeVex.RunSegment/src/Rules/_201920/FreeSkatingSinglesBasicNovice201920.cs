/*
 * Supplies singles free skating settings at basic novice level for the two category types the
 * attribute combines. Timings are fixed overrides of GeneralRule members. GetSkatingComponentRules
 * turns the segment's factor into a weight table for CreateSegmentSkatingComponentRules.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201920;

[FreeSkating(CategoryType.Men | CategoryType.Ladies, CategoryLevel.BasicNovice)]
public class FreeSkatingSinglesBasicNovice201920(Segment segment) : GeneralRule(segment)
{
    /// <summary>
    /// The segment is kept for the factor lookup in GetSkatingComponentRules.
    /// </summary>
    private readonly Segment _segment = segment;

    public override decimal CreditForHighlight => 1.0m;

    public override TimeSpan? HalfTime => TimeSpan.Zero;

    /// <summary>
    /// Two minutes thirty seconds, shorter than the three minutes set for the other free skating
    /// levels here.
    /// </summary>
    public override TimeSpan? Performance => new TimeSpan(00, 2, 30);

    public override TimeSpan? WarmupGroup => new TimeSpan(00, 4, 0);
    
    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // Components 1 and 3 carry the factor; components 2, 4 and 5 are weighted 0.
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
