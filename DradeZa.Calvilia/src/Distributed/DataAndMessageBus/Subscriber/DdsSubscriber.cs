/*
 * Wraps a DDS subscriber and tracks disposal through a flag. Enable turns on the owning
 * participant before the subscriber itself. Dispose only sets Disposed, which DataSubscriber
 * checks to stop taking samples and raising events.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Subscription;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber {
    internal sealed class DdsSubscriber : IDisposable
    {

        public Renlarex.Dds.Subscription.Subscriber Subscriber { get; }

        public bool Disposed { get; private set; }

        /// <summary>
        /// Enables the subscriber
        /// </summary>
        public void Enable()
        {
            Subscriber.Participant.Enable();
            Subscriber.Enable();
        }

        public void RegisterDataReader(AbstractSubscriber reader)
        {
        }

        public void Dispose()
        {
            Disposed = true;
        }
    }
}
