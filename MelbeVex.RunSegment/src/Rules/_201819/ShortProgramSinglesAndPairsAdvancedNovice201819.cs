/*
 * Advanced novice short program for men, ladies and pairs, all matched by one attribute: zero
 * HalfTime, a 6-minute warm-up and CreditForHighlight of 1.0. GetSkatingComponentRules gives
 * components 1 through 4 the factor ComponentFactor computes for the stored segment and sets
 * component 5 to 0.0.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    [ShortProgram(CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs, CategoryLevel.AdvancedNovice)]
    public class ShortProgramSinglesAndPairsAdvancedNovice201819 : GeneralRule
    {
        /// <summary>
        /// Stored so that GetSkatingComponentRules can compute the component factor for this
        /// segment.
        /// </summary>
        private readonly Segment _segment;

        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        /// <summary>
        /// The arguments are hours, minutes, seconds, so this is 2 min 20 s; with FromMinutes it
        /// would be the repeating 2.333... minutes.
        /// </summary>
        public override TimeSpan? Performance => new TimeSpan(0, 2, 20);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(6);

        public ShortProgramSinglesAndPairsAdvancedNovice201819(Segment segment) : base(segment)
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
