/*
 * Fixed short program timings tagged with Men, Ladies and Pairs at both Senior and Junior levels,
 * combined by bitwise or.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201617
{
    [ShortProgram(CategoryType.Men | CategoryType.Ladies | CategoryType.Pairs, CategoryLevel.Senior | CategoryLevel.Junior)]
    public class ShortProgramSinglesAndPairs201617 : GeneralRule
    {
        public ShortProgramSinglesAndPairs201617( Segment segment ) : base( segment ) { }

        public override TimeSpan? HalfTime
        {
            // 1:20 is half of the 2:40 Performance value; no highlight credit override, so
            // GeneralRule's value applies.
            get { return new TimeSpan( 0, 1, 20 ); }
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
