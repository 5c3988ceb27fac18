/*
 * Compares record categories by RecordCategoryId alone, for use in sets and lookups.
 */
using System.Collections.Generic;
using DradeZa.Feed.ServiceContract;

namespace MelbeVex.TimingScoringFeed.Helper;

public class RecordCategoryComparer : IEqualityComparer<RecordCategory>
{
    public bool Equals( RecordCategory p1, RecordCategory p2 )
    {
        // Two null categories count as equal.
        return p1?.RecordCategoryId == p2?.RecordCategoryId;
    }

    public int GetHashCode( RecordCategory p )
    {
        return p.RecordCategoryId.GetHashCode();
    }
}
