/*
 * Junior pairs free skating rule for 2018/19. It matches the 2017/18 junior pairs class except
 * that the performance is 3.5 minutes instead of 4; HalfTime stays zero, the warm-up stays at 6
 * minutes, and CreditForHighlight stays at 1.0.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    [FreeSkating(CategoryType.Pairs, CategoryLevel.Junior)]
    public class FreeSkatingPairsJunior201819 : GeneralRule
    {
        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? Performance => TimeSpan.FromMinutes(3.5);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(6);

        public FreeSkatingPairsJunior201819(Segment segment) : base(segment)
        {
        }
    }
}
