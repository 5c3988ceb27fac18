/*
 * Gives collections a null-aware comparer for QuamemexTimecode that decides by standard and
 * segment total.
 */
using System.Collections.Generic;

namespace DradeZa.Quamemex.Tools.Timecode
{
    /// <summary>
    /// Two nulls compare equal and one null compares unequal; otherwise QuamemexTimecode.Equals
    /// decides.
    /// </summary>
    public class TimecodeEqualityComparer : IEqualityComparer<QuamemexTimecode>
    {
        public bool Equals(QuamemexTimecode lhs, QuamemexTimecode rhs)
        {
            if (lhs == null && rhs == null)
            {
                return true;
            }
            else if (lhs == null | rhs == null)
            {
                return false;
            }
            return (lhs.Equals(rhs));
        }

        public int GetHashCode(QuamemexTimecode tc)
        {
            // The hash matches QuamemexTimecode.GetHashCode, so equal pairs hash alike.
            return tc.SegmentsCount.GetHashCode();
        }
    }
}
