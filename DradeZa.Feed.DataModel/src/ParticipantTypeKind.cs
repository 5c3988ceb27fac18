/*
 * Names participant kinds numbered from 0, with UNDEFINED as 0 and the default, and
 * TimingDataFeedProvider as 6.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.DataModel
{
    public enum ParticipantTypeKind
    {
        UNDEFINED,
        PUBLISHER,
        SUBSCRIBER,
        PLAYER,
        RECORDER,
        REPLICATOR,
        TimingDataFeedProvider
    }
}

#pragma warning restore 1591
