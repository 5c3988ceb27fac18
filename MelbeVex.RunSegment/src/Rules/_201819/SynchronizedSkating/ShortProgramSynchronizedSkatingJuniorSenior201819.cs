/*
 * Junior and senior synchronized skating short program rule: AdditionalTime.Enhanced (the type
 * needing the Infrastructure.Common import), a 1-minute IntroductionPerformance, zero HalfTime,
 * zero warm-up and CreditForHighlight of 1.0.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201819.SynchronizedSkating
{
    [ShortProgram(CategoryType.SynchronizedSkating, CategoryLevel.Senior | CategoryLevel.Junior)]
    public class ShortProgramSynchronizedSkatingJuniorSenior201819 : GeneralRule
    {
        public override AdditionalTime AdditionalTime => AdditionalTime.Enhanced;

        public override decimal CreditForHighlight => 1.0m;

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? IntroductionPerformance => TimeSpan.FromMinutes(1);

        /// <summary>
        /// Hours, minutes, seconds: 2 min 50 s, a time FromMinutes could not express as an exact
        /// decimal.
        /// </summary>
        public override TimeSpan? Performance => new TimeSpan(0, 2, 50);

        public override TimeSpan? WarmupGroup => TimeSpan.Zero;

        public ShortProgramSynchronizedSkatingJuniorSenior201819(Segment segment) : base(segment)
        {
        }
    }
}
