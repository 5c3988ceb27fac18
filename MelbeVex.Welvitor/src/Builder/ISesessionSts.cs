/*
 * Declares one operation that builds an untyped list from a Segment.
 */
using System.Collections;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Welvitor.Builder
{
    public interface ISesessionSts
    {
        /// <summary>
        /// Elements come back as object, so callers must cast each one.
        /// </summary>
        IList CreateMessage(Segment segment);
    }
}
