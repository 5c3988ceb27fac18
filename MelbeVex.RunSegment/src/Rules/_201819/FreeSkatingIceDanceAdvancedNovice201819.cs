/*
 * Advanced novice ice dance free skating rule: zero HalfTime, a 3-minute performance, a 3-minute
 * warm-up and CreditForHighlight of 1.0. GetSkatingComponentRules asks ComponentFactor for a
 * single factor for the segment given to the constructor. It assigns that factor to components 1
 * through 4, gives component 5 a factor of 0.0, and passes the map to the inherited
 * CreateSegmentSkatingComponentRules.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    [FreeSkating(CategoryType.IceDance, CategoryLevel.AdvancedNovice)]
    public class FreeSkatingIceDanceAdvancedNovice201819 : GeneralRule
    {
        /// <summary>
        /// Stored so that GetSkatingComponentRules can look up the factor for this particular
        /// segment.
        /// </summary>
        private readonly Segment _segment;

        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? Performance => TimeSpan.FromMinutes(3);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(3);

        public FreeSkatingIceDanceAdvancedNovice201819(Segment segment) : base(segment)
        {
            _segment = segment;
        }

        public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
        {
            var factor = ComponentFactor.GetComponentFactor(_segment);

            var factors = new Dictionary<SkatingComponent, decimal>
            {
                [SkatingComponent.SkatingComponent4] = factor,
                [SkatingComponent.SkatingComponent5] = 0.0m,
                [SkatingComponent.SkatingComponent1] = factor,
                [SkatingComponent.SkatingComponent2] = factor,
                [SkatingComponent.SkatingComponent3] = factor
            };

            return CreateSegmentSkatingComponentRules(factors);
        }
    }
}
