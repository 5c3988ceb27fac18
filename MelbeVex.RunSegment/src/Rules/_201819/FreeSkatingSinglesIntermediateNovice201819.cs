/*
 * Intermediate novice free skating for men and ladies: zero HalfTime, a 3-minute performance, a
 * 6-minute warm-up and CreditForHighlight of 1.0. Compared with the basic novice singles class,
 * component 1 also receives the factor. ComponentFactor's value for the stored segment goes to
 * components 1, 2 and 4, components 3 and 5 get 0.0, and the inherited helper builds the rules.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    [FreeSkating(CategoryType.Men | CategoryType.Ladies, CategoryLevel.IntermediateNovice)]
    public class FreeSkatingSinglesIntermediateNovice201819 : GeneralRule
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

        public FreeSkatingSinglesIntermediateNovice201819(Segment segment) : base(segment)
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
