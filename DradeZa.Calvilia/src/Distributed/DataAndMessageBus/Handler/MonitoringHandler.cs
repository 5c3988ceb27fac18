/*
 * Records local publishers and subscribers in the manager model under a 64-bit key built from each
 * endpoint's instance handle, and disposes the model and datasource. Registering the same endpoint
 * again finds the existing description and only swaps in the new publisher or subscriber object.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler
{
    using System;
    using Exception;
    using Interface;
    using Model;
    using Monitoring;
    using Monitoring.Common;
    using Monitoring.External;
    using Publisher;
    using renlarex.dds.monitoring;
    using Subscriber;

    internal sealed partial class MonitoringHandler : IDisposable
    {
        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        internal void RegisterPublisher(AbstractPublisher pub)
        {
            // HighBits is widened to UInt64 before the shift, because a 32-bit shift by 32 leaves
            // the value unchanged. The low half is cast to uint so it widens with zeros and fills
            // only the lower 32 bits, so HighBits 1 and LowBits 5 give 0x0000000100000005.
            var publisherKey = ((UInt64)pub.LocalEndpoint.InstanceHandle.HighBits << 32) |
                               ((uint)pub.LocalEndpoint.InstanceHandle.LowBits);
            // A new key gets a fresh PublisherDescription, while an existing one keeps its
            // description object and only has its Publisher replaced.
            this.managerModel.publishers.AddOrUpdate(publisherKey,
                (s) => new PublisherDescription { Publisher = pub },
                (s, p) =>
                {
                    p.Publisher = pub;
                    return p;
                });
        }

        internal void RegisterSubscriber(AbstractSubscriber sub)
        {
            var subscriberKey = ((UInt64)sub.LocalEndpoint.InstanceHandle.HighBits << 32) |
                (uint)(sub.LocalEndpoint.InstanceHandle.LowBits);
            this.managerModel.subscribers.AddOrUpdate(subscriberKey,
                (s) => new SubscriberDescription { Subscriber = sub },
                (s, p) =>
                {
                    p.Subscriber = sub;
                    return p;
                });
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void Dispose()
        {
            // Each is disposed only if it is set, so a handler whose model or datasource was never
            // assigned can still be disposed.
            this.managerModel?.Dispose();
            this.datasource?.Dispose();
        }
	}
}
