using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    /// <summary>
    /// Sample info for a sample that did not come from the bus: it carries no transport metadata,
    /// so handles, times and sequence numbers keep their default values.
    /// </summary>
    internal class StdkSampleInfoFake : CalviliaSampleInfo
    {
        public StdkSampleInfoFake(object sample)
        {
            FakedSample = sample;
        }

        /// <summary>The sample this info stands beside.</summary>
        public object FakedSample { get; }
    }
}
