/*
 * Shared timings for synchronized skating free skating. It carries no FreeSkating attribute itself
 * and supplies, through inheritance, a 1-minute IntroductionPerformance, a 3-minute performance,
 * zero HalfTime, zero warm-up and CreditForHighlight of 1.0.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201819.SynchronizedSkating
{
    public class FreeSkatingSynchronizedSkatingAdvancedNoviceBase201819 : GeneralRule
    {
        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? IntroductionPerformance => TimeSpan.FromMinutes(1);

        public override TimeSpan? Performance => TimeSpan.FromMinutes(3);

        public override TimeSpan? WarmupGroup => TimeSpan.Zero;

        public FreeSkatingSynchronizedSkatingAdvancedNoviceBase201819(Segment segment) : base(segment)
        {
        }
    }
}
