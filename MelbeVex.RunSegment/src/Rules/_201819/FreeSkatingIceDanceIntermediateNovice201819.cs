/*
 * Intermediate novice ice dance free skating rule: zero HalfTime, a 2.5-minute performance, a
 * 3-minute warm-up and CreditForHighlight of 1.0. GetSkatingComponentRules uses the same pattern
 * as the basic novice ice dance class. Components 1, 2 and 4 take the factor ComponentFactor
 * returns for the stored segment, components 3 and 5 take 0.0, and the inherited helper turns the
 * map into rules.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    [FreeSkating(CategoryType.IceDance, CategoryLevel.IntermediateNovice)]
    public class FreeSkatingIceDanceIntermediateNovice201819 : GeneralRule
    {
        /// <summary>
        /// Stored so that GetSkatingComponentRules can compute the component factor for this
        /// segment.
        /// </summary>
        private readonly Segment _segment;

        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? Performance => TimeSpan.FromMinutes(2.5);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(3);

        public FreeSkatingIceDanceIntermediateNovice201819(Segment segment) : base(segment)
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
                [SkatingComponent.SkatingComponent3] = 0.0m
            };

            return CreateSegmentSkatingComponentRules(factors);
        }
    }
}
