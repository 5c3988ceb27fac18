// Stands in for Prism's Prism.Events.ThreadOption (package Prism.Core, not served here).
namespace Prism.Events
{
    /// <summary>
    /// The thread on which a subscriber receives a published event.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>Synchronously, on the thread that publishes.</summary>
        PublisherThread,

        /// <summary>Posted to the synchronization context captured by the event aggregator; synchronous when there was none.</summary>
        UIThread,

        /// <summary>On a thread-pool thread.</summary>
        BackgroundThread
    }
}
