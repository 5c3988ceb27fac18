/*
 * Basic novice pairs free skating rule: zero HalfTime, a 3-minute performance, a 6-minute warm-up
 * and CreditForHighlight of 1.0. Its component map is the narrowest shown. Only components 2 and 4
 * carry the factor ComponentFactor derives from the stored segment, while components 1, 3 and 5
 * are set to 0.0 before CreateSegmentSkatingComponentRules builds the rules.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    [FreeSkating(CategoryType.Pairs, CategoryLevel.BasicNovice)]
    public class FreeSkatingPairsBasicNovice201819 : GeneralRule
    {
        /// <summary>
        /// Stored so that GetSkatingComponentRules can compute the component factor for this
        /// segment.
        /// </summary>
        private readonly Segment _segment;

        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? Performance => TimeSpan.FromMinutes(3);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(6);

        public FreeSkatingPairsBasicNovice201819(Segment segment) : base(segment)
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
                [SkatingComponent.SkatingComponent1] = 0.0m,
                [SkatingComponent.SkatingComponent2] = factor,
                [SkatingComponent.SkatingComponent3] = 0.0m
            };

            return CreateSegmentSkatingComponentRules(factors);
        }
    }
}
