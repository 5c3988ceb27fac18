/*
 * Advanced novice free skating rules for men, ladies and pairs together. They inherit the earlier
 * advanced novice rule and change only how the skating components are weighted.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.RunSegment.Rules._201920;

namespace MelbeVex.RunSegment.Rules._202223
{
    /// <summary>
    /// The category values are combined with a bitwise OR, so one attribute registers this class
    /// for all three disciplines.
    /// </summary>
    [FreeSkating(CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs, CategoryLevel.AdvancedNovice)]
    public class FreeSkatingSinglesAndPairsAdvancedNovice202223 : FreeSkatingSinglesAndPairsAdvancedNovice201920
    {
        private readonly Segment _segment;

        public FreeSkatingSinglesAndPairsAdvancedNovice202223(Segment segment)
            : base(segment)
        {
            _segment = segment;
        }

        public override IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
        {
            decimal factor = ComponentFactor.GetComponentFactor(_segment);

            // Only components 1, 3 and 4 receive the factor; 5 and 2 get zero.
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
