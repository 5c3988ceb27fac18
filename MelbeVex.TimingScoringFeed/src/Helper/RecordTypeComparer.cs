/*
 * Treats record types as equal when their RecordTypeId values match, ignoring every other field.
 */
using System.Collections.Generic;
using DradeZa.Feed.ServiceContract;

namespace MelbeVex.TimingScoringFeed.Helper;

public class RecordTypeComparer : IEqualityComparer<RecordType>
{
    public bool Equals( RecordType p1, RecordType p2 )
    {
        // Two null record types compare equal.
        return p1?.RecordTypeId == p2?.RecordTypeId;
    }

    public int GetHashCode( RecordType p )
    {
        return p.RecordTypeId.GetHashCode();
    }
}
