/*
 * Segment rule that keeps GeneralRule's behaviour, except that half time, performance and warmup
 * group durations are always zero.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules
{
    public class DefaultRule : GeneralRule
    {
        #region Constructors

        public DefaultRule(Segment segment)
            : base(segment)
        {
        }

        #endregion

        #region Default override

        public override TimeSpan? HalfTime => TimeSpan.Zero;

        public override TimeSpan? Performance => TimeSpan.Zero;

        public override TimeSpan? WarmupGroup => TimeSpan.Zero;

        #endregion
    }
}
