/*
 * Fixed timings for a free skating rule tagged Ladies Junior, overriding HalfTime, Performance and
 * WarmupGroup of GeneralRule.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201617
{
    [FreeSkating(CategoryType.Ladies, CategoryLevel.Junior)]
    public class FreeSkating35Minutes201617 : GeneralRule
    {
        public FreeSkating35Minutes201617( Segment segment ) : base( segment ) { }

        public override TimeSpan? HalfTime
        {
            // 1 minute 45 seconds, which is half of the 3:30 Performance value.
            get { return new TimeSpan(0, 1, 45); }
        }

        public override TimeSpan? Performance
        {
            get { return new TimeSpan(0, 3, 30); }
        }

        public override TimeSpan? WarmupGroup
        {
            get { return new TimeSpan(0, 6, 0); }
        }
    }
}
