/*
 * Timings and highlight credit for a free skating rule tagged Pairs Senior, overriding GeneralRule
 * values.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201718
{
    [FreeSkating(CategoryType.Pairs, CategoryLevel.Senior)]
    public class FreeSkatingPairsSenior201718 : GeneralRule
    {
        public FreeSkatingPairsSenior201718( Segment segment ) : base( segment ) { }

        public override decimal CreditForHighlight
        {
            get { return 0.1m; }
        }

        public override TimeSpan? HalfTime
        {
            // Zero rather than null; Performance is 4:30, WarmupGroup 6:00 and highlight credit
            // 0.1.
            get { return new TimeSpan(0, 0, 0); }
        }

        public override TimeSpan? Performance
        {
            get { return new TimeSpan(0, 4, 30); }
        }

        public override TimeSpan? WarmupGroup
        {
            get { return new TimeSpan(0, 6, 0); }
        }
    }
}
