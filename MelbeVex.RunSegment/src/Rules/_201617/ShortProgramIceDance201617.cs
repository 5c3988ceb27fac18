/*
 * Timings and highlight credit for a short program rule tagged Ice Dance, with Senior and Junior
 * levels combined by bitwise or.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201617
{
    [ShortProgram(CategoryType.IceDance, CategoryLevel.Senior | CategoryLevel.Junior)]
    public class ShortProgramIceDance201617 : GeneralRule
    {
        public ShortProgramIceDance201617( Segment segment ) : base( segment ) { }

        public override decimal CreditForHighlight
        {
            get { return 0.1m; }
        }

        public override TimeSpan? HalfTime
        {
            // Zero rather than null; Performance is 2:50 and highlight credit 0.1.
            get { return new TimeSpan(0, 0, 0); }
        }

        public override TimeSpan? Performance
        {
            get { return new TimeSpan(0, 2, 50); }
        }

        public override TimeSpan? WarmupGroup
        {
            get { return new TimeSpan(0, 5, 0); }
        }
    }
}
