/*
 * Fixed timings for a free skating rule tagged Senior level, with Men and Pairs combined by
 * bitwise or, overriding three GeneralRule timings.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201617
{
    [FreeSkating(CategoryType.Men | CategoryType.Pairs, CategoryLevel.Senior)]
    public class FreeSkating45Minutes201617 : GeneralRule
    {
        public FreeSkating45Minutes201617( Segment segment ) : base( segment ) { }

        public override TimeSpan? HalfTime
        {
            // 2:15 is half of the 4:30 Performance value.
            get { return new TimeSpan(0, 2, 15); }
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
