/*
 * Timings and highlight credit for a short program rule tagged Pairs, with Senior and Junior
 * levels combined by bitwise or.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201718
{
    [ShortProgram(CategoryType.Pairs, CategoryLevel.Senior | CategoryLevel.Junior)]
    public class ShortProgramPairs201718 : GeneralRule
    {
        public ShortProgramPairs201718( Segment segment ) : base( segment ) { }

        public override decimal CreditForHighlight
        {
            get { return 0.1m; }
        }

        public override TimeSpan? HalfTime
        {
            // Zero rather than null; Performance is 2:40 and highlight credit 0.1.
            get { return new TimeSpan( 0, 0, 0 ); }
        }

        public override TimeSpan? Performance
        {
            get { return new TimeSpan( 0, 2, 40 ); }
        }

        public override TimeSpan? WarmupGroup
        {
            get { return new TimeSpan( 0, 6, 0 ); }
        }
    }
}
