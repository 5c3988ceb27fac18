/*
 * Timings and highlight credit for a free skating rule tagged Ice Dance Senior, overriding
 * GeneralRule values.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201617
{
    [FreeSkating(CategoryType.IceDance, CategoryLevel.Senior)]
    public class FreeSkatingIceDanceSenior201617 : GeneralRule
    {
        public FreeSkatingIceDanceSenior201617( Segment segment ) : base( segment ) { }

        public override decimal CreditForHighlight
        {
            get { return 0.1m; }
        }

        public override TimeSpan? HalfTime
        {
            // A zero TimeSpan rather than null; Performance below is 4:00 and WarmupGroup 5:00.
            get { return new TimeSpan( 0, 0, 0 ); }
        }

        public override TimeSpan? Performance
        {
            get { return new TimeSpan( 0, 4, 0 ); }
        }

        public override TimeSpan? WarmupGroup
        {
            get { return new TimeSpan( 0, 5, 0 ); }
        }
    }
}
