namespace DradeZa.Feed.Services.Internal.HealthState
{
    /// <summary>
    /// Where a health state update came from: the feed heartbeat or the meta channel.
    /// </summary>
    internal enum HealthStateUpdateKind
    {
        FEED,
        META_CHANNEL
    }
}
