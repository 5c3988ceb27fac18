/*
 * Fixes the free skating timing for these categories and this level: a half time of zero, a
 * three-minute performance, a six-minute warm-up group and a highlight credit of 1.0.
 * GetSkatingComponentRules takes one factor for the segment from ComponentFactor and hands a
 * weight per component to the base class's CreateSegmentSkatingComponentRules.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    /// <summary>
    /// One rule is flagged for Men, Ladies and Pairs at AdvancedNovice level.
    /// </summary>
    [FreeSkating(CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs, CategoryLevel.AdvancedNovice)]
    public class FreeSkatingSinglesAndPairsAdvancedNovice201819 : GeneralRule
    {
        private readonly Segment _segment;

        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? Performance => TimeSpan.FromMinutes(3);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(6);

        public FreeSkatingSinglesAndPairsAdvancedNovice201819(Segment segment) : base(segment)
        {
            _segment = segment;
        }

        public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
        {
            // The factor depends only on the segment: with 2.0, SkatingComponent1 to
            // SkatingComponent4 get 2.0 and SkatingComponent5 gets 0.
            var factor = ComponentFactor.GetComponentFactor(_segment);

            // Every component except Interpretation uses the segment factor; Interpretation is
            // weighted 0.
            var factors = new Dictionary<SkatingComponent, decimal>
            {
                [SkatingComponent.SkatingComponent4] = factor,
                [SkatingComponent.SkatingComponent5] = 0.0m,
                [SkatingComponent.SkatingComponent1] = factor,
                [SkatingComponent.SkatingComponent2] = factor,
                [SkatingComponent.SkatingComponent3] = factor
            };

            // Indexer initializers replace a repeated key without error, so each component must
            // appear exactly once in the map.
            return CreateSegmentSkatingComponentRules(factors);
        }
    }
}
