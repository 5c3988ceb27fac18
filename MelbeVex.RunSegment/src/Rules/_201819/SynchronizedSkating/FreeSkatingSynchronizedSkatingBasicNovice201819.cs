/*
 * Sets the free skating timing for this category and level: no half time, a one-minute
 * introduction, a three-minute performance and no warm-up group, with a highlight credit of 1.0.
 * GetSkatingComponentRules gives SkatingComponent1, 2 and 4 the segment's factor from
 * ComponentFactor and passes the map to the base class's CreateSegmentSkatingComponentRules.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819.SynchronizedSkating
{
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice)]
    public class FreeSkatingSynchronizedSkatingBasicNovice201819 : GeneralRule
    {
        private readonly Segment _segment;

        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        /// <summary>
        /// The one minute introduction stands in for the warm-up, which is zero.
        /// </summary>
        public override TimeSpan? IntroductionPerformance => TimeSpan.FromMinutes(1);

        public override TimeSpan? Performance => TimeSpan.FromMinutes(3);

        public override TimeSpan? WarmupGroup => TimeSpan.Zero;

        public FreeSkatingSynchronizedSkatingBasicNovice201819(Segment segment) : base(segment)
        {
            _segment = segment;
        }

        public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
        {
            // With a factor of 1.5, components 1, 2 and 4 weigh 1.5, while 3 and 5 weigh 0.
            var factor = ComponentFactor.GetComponentFactor(_segment);

            // Interpretation and Variety are 0; the other components use the segment factor.
            var factors = new Dictionary<SkatingComponent, decimal>
            {
                [SkatingComponent.SkatingComponent4] = factor,
                [SkatingComponent.SkatingComponent5] = 0.0m,
                [SkatingComponent.SkatingComponent1] = factor,
                [SkatingComponent.SkatingComponent2] = factor,
                [SkatingComponent.SkatingComponent3] = 0.0m
            };

            // Indexer initializers replace a repeated key without error, so each component must
            // appear exactly once in the map.
            return CreateSegmentSkatingComponentRules(factors);
        }
    }
}
