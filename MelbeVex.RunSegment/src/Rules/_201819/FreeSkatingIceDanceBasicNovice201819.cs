/*
 * Basic novice ice dance free skating rule: zero HalfTime, a 2-minute performance, a 3-minute
 * warm-up and CreditForHighlight of 1.0. Its component map differs from the advanced novice ice
 * dance class. Only components 1, 2 and 4 receive the factor that ComponentFactor derives from the
 * stored segment; components 3 and 5 get 0.0 before CreateSegmentSkatingComponentRules builds the
 * result.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    [FreeSkating(CategoryType.IceDance, CategoryLevel.BasicNovice)]
    public class FreeSkatingIceDanceBasicNovice201819 : GeneralRule
    {
        /// <summary>
        /// Stored so that GetSkatingComponentRules can compute the component factor for this
        /// segment.
        /// </summary>
        private readonly Segment _segment;

        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? Performance => TimeSpan.FromMinutes(2);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(3);

        public FreeSkatingIceDanceBasicNovice201819(Segment segment) : base(segment)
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
