/*
 * Names marker codes numbered from 0 in declaration order. UNDEFINED is 0 and the default value,
 * and PRIORITY is 18, so inserting a member shifts every later number.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.DataModel
{
    public enum MarkerCodeKind
    {
        UNDEFINED,
        STARTLIST,
        START,
        BREAK,
        RESTART,
        FINISH,
        OFFICIAL,
        FALSESTART,
        FIRST,
        LAST,
        HOME,
        AWAY,
        READY,
        DONE,
        IRM,
        FREE,
        ACTION,
        UPDATE,
        PRIORITY
    }
}

#pragma warning restore 1591
