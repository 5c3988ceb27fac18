/*
 * Timings and highlight credit for a free skating rule tagged Ice Dance Junior, overriding
 * GeneralRule values.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules._201617
{
    [FreeSkating(CategoryType.IceDance, CategoryLevel.Junior)]
    public class FreeSkatingIceDanceJunior201617 : GeneralRule
    {
        public FreeSkatingIceDanceJunior201617( Segment segment ) : base( segment ) { }

        public override decimal CreditForHighlight
        {
            // Overrides the base credit with 0.1.
            get { return 0.1m; }
        }

        public override TimeSpan? HalfTime
        {
            // A zero TimeSpan rather than null, so HalfTime has a value that spans no time.
            get { return new TimeSpan( 0, 0, 0 ); }
        }

        public override TimeSpan? Performance
        {
            get { return new TimeSpan( 0, 3, 30 ); }
        }

        public override TimeSpan? WarmupGroup
        {
            get { return new TimeSpan( 0, 5, 0 ); }
        }
    }
}
