using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.Core.Status {
    /// <summary>
    /// Information about total number of matched subscriptions
    /// </summary>
    public sealed class PublicationMatchedStatus {
        /// <summary>
        /// The native status is only read here; each count is paired with its change, which is why
        /// two fields feed each EventCount.
        /// </summary>
        internal PublicationMatchedStatus (ref DDS_PublicationMatchedStatus native) {
            TotalCount = (native.total_count, native.total_count_change);
            CurrentCount = (native.current_count, native.current_count_change);
            CurrentCountPeak = native.current_count_peak;
            LastSubscriptionHandle = new InstanceHandle (native.last_subscription_handle);
        }

        /// <summary>Total cumulative number of times the concerned
        /// <see cref="DataWriter"/> discovered a “match” with a 
        /// <see cref="DataReader"/>.</summary>
        public Omg.Dds.Core.Status.EventCount<int> TotalCount { get; }

        /// <summary>The number of DataReader entities that are currently
        /// matched with the concerned DataWriter.</summary>
        public Omg.Dds.Core.Status.EventCount<int> CurrentCount { get; }

        /// <summary>
        /// Highest number of readers matched at the same time so far; it is copied from the native
        /// status as is.
        /// </summary>
        public int CurrentCountPeak { get; }

        /// <summary>
        /// Wraps the native handle of the subscription that last changed the match state.
        /// </summary>
        public InstanceHandle LastSubscriptionHandle { get; }

        public override string ToString () =>
            $"[TotalCount = {TotalCount}, CurrentCount = {CurrentCount}, ...]";
    }
}
