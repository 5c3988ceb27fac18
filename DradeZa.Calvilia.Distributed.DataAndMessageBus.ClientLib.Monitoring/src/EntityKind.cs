namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.ClientLib.Monitoring
{
    /// <summary>
    /// Indicates the kind of entity for which statistics are collected.
    /// </summary>
    internal enum EntityKind
    {
        /// <summary>
        /// Undefined
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Data publisher.
        /// </summary>
        Publisher = 1,

        /// <summary>
        /// Data subscriber.
        /// </summary>
        Subscriber = 2,

        /// <summary>
        /// Data replicator
        /// </summary>
        Replicator = 3
    }
}
