/*
 * Fixed free skating timings under two attribute tags, Ladies Senior and Men or Pairs Junior, so
 * one class covers both combinations.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201617
{
    [FreeSkating(CategoryType.Ladies, CategoryLevel.Senior)]
    [FreeSkating(CategoryType.Men | CategoryType.Pairs, CategoryLevel.Junior)]
    public class FreeSkating4Minutes201617 : GeneralRule
    {
        public FreeSkating4Minutes201617( Segment segment ) : base( segment ) { }

        public override TimeSpan? HalfTime
        {
            // 2:00 is half of the 4:00 Performance value; WarmupGroup stays at 6:00.
            get { return new TimeSpan(0, 2, 0 ); }
        }

        public override TimeSpan? Performance
        {
            get { return new TimeSpan( 0, 4, 0 ); }
        }

        public override TimeSpan? WarmupGroup
        {
            get { return new TimeSpan( 0, 6, 0 ); }
        }
    }
}
