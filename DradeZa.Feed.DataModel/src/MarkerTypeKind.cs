/*
 * Names marker types numbered from 0: UNDEFINED is 0 and the default, and RCF is 7.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.DataModel
{
    public enum MarkerTypeKind
    {
        UNDEFINED,
        UNIT,
        PERIOD,
        COMPETITOR,
        INT,
        SCORE,
        SPECIAL,
        RCF
    }
}

#pragma warning restore 1591
