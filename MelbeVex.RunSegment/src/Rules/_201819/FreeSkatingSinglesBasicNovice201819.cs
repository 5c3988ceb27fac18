/*
 * Basic novice free skating for men and ladies, both covered by one attribute: zero HalfTime, a
 * 2.5-minute performance, a 6-minute warm-up and CreditForHighlight of 1.0.
 * GetSkatingComponentRules gives the ComponentFactor value for the stored segment only to
 * components 2 and 4, sets components 1, 3 and 5 to 0.0, and hands the map to
 * CreateSegmentSkatingComponentRules.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    [FreeSkating(CategoryType.Men | CategoryType.Ladies, CategoryLevel.BasicNovice)]
    public class FreeSkatingSinglesBasicNovice201819 : GeneralRule
    {
        /// <summary>
        /// Stored so that GetSkatingComponentRules can compute the component factor for this
        /// segment.
        /// </summary>
        private readonly Segment _segment;

        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? Performance => TimeSpan.FromMinutes(2.5);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(6);

        public FreeSkatingSinglesBasicNovice201819(Segment segment) : base(segment)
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
