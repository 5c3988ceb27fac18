/*
 * Fixed short program timings tagged Men and Ladies at Senior and Junior levels, overriding three
 * GeneralRule timings.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201718
{
    [ShortProgram(CategoryType.Men | CategoryType.Ladies, CategoryLevel.Senior | CategoryLevel.Junior)]
    public class ShortProgramSingles201718 : GeneralRule
    {
        public ShortProgramSingles201718( Segment segment ) : base( segment ) { }

        public override TimeSpan? HalfTime
        {
            // 1:20 is half of the 2:40 Performance value; highlight credit is not overridden here.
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
