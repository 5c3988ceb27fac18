/*
 * Singles intermediate novice free skating rules for men and ladies that take the earlier rule's
 * settings and replace the component table. The later seasons' rules for this category extend this
 * class, so a change here carries into them unless they override it.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.RunSegment.Rules._201920;

namespace MelbeVex.RunSegment.Rules._202223
{
    [FreeSkating(CategoryType.Men | CategoryType.Ladies, CategoryLevel.IntermediateNovice)]
    public class FreeSkatingSinglesIntermediateNovice202223 : FreeSkatingSinglesIntermediateNovice201920
    {
        private readonly Segment _segment;

        public FreeSkatingSinglesIntermediateNovice202223(Segment segment)
            : base(segment)
        {
            _segment = segment;
        }

        public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
        {
            decimal factor = ComponentFactor.GetComponentFactor(_segment);

            // Three components use the segment factor and two are fixed at zero.
            var componentFactors = new Dictionary<SkatingComponent, decimal>
            {
                { SkatingComponent.SkatingComponent1, factor },
                { SkatingComponent.SkatingComponent3, factor },
                { SkatingComponent.SkatingComponent4, factor },
                { SkatingComponent.SkatingComponent5, 0.0m },
                { SkatingComponent.SkatingComponent2, 0.0m }
        };

            return CreateSegmentSkatingComponentRules(componentFactors);
        }
    }
}
