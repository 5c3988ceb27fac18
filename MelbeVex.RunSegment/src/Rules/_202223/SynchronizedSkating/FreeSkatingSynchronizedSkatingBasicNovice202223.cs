/*
 * Reuses the basic novice synchronized skating free skating rule it derives from and substitutes
 * its own component weight table. The table is built from the segment's factor in the same way as
 * the other rules here.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._202223.SynchronizedSkating;

[FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice)]
public class FreeSkatingSynchronizedSkatingBasicNovice202223(Segment segment) : _201819.SynchronizedSkating.FreeSkatingSynchronizedSkatingBasicNovice201819(segment)
{
    /// <summary>
    /// This separate copy of the segment feeds the overridden method, because base-class private
    /// fields are not reachable.
    /// </summary>
    private readonly Segment _segment = segment;

    public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
    {
        var factor = ComponentFactor.GetComponentFactor(_segment);
        // Components 1, 3 and 5 carry the factor; components 2 and 4 are weighted 0.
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
