/*
 * Senior pairs free skating rule for 2018/19: a 4-minute performance, a 6-minute group warm-up,
 * CreditForHighlight of 1.0, and HalfTime set to zero instead of half the performance.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201819
{
    [FreeSkating(CategoryType.Pairs, CategoryLevel.Senior)]
    public class FreeSkatingPairsSenior201819 : GeneralRule
    {
        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? Performance => TimeSpan.FromMinutes(4);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(6);

        public FreeSkatingPairsSenior201819(Segment segment) : base(segment)
        {
        }
    }
}
