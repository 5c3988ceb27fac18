/*
 * Junior pairs free skating rule for 2017/18: a 4-minute performance and a 6-minute group warm-up.
 * CreditForHighlight is set to 1.0, and HalfTime is an explicit zero rather than half the
 * performance.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules._201718
{
    [FreeSkating(CategoryType.Pairs, CategoryLevel.Junior)]
    public class FreeSkatingPairsJunior201718 : GeneralRule
    {
        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? Performance => TimeSpan.FromMinutes(4);

        public override TimeSpan? WarmupGroup => TimeSpan.FromMinutes(6);

        public FreeSkatingPairsJunior201718(Segment segment) : base(segment)
        {
        }
    }
}
