/*
 * Defines the lifecycle shared by the typed bus subscribers. Initialize registers the subscriber
 * with the bus manager and then calls the DoInitialize hook. DeInitialize unregisters it before
 * calling DoDeInitialize. Enable runs DoEnable and falls back to DeInitialize if the DDS entity is
 * already closed. Subclasses supply the topic, the reader, TakeSamples to drain incoming samples
 * and NotifySample to handle each one. ConfigureMulticast is a helper that subclasses call while
 * building reader QoS; it adds multicast settings per configured subscription and records the
 * receive addresses in MonitoringInfo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{

    /// <summary>
    /// Base class for Subscriber specific to underlying data transfer protocol (e.g. Reliable UDP and TCP/IP)
    /// </summary>
    [CLSCompliant(false)]
    public abstract class AbstractSubscriber : IBusParticipant, IDisposable
    {
        
        public abstract Renlarex.Dds.Topics.IAnyTopic DdsTopicUntyped { get; }
        public abstract AnyDataReader DdsDataReaderUntyped { get; }
        internal abstract InstanceHandle topicInstanceHandle { get; }

        /// <summary>
        /// Drains pending samples from the reader; the DataSubscriber override yields them lazily,
        /// so nothing is taken until the sequence is enumerated.
        /// </summary>
        protected internal abstract IEnumerable<CalviliaSampleInfo> TakeSamples();

        /// <summary>
        /// An internal lock that should be acknowledged when needing to synchronize part of the accesses to the datareader or data collection.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentlySynchronizedField", Justification = "It is a getter returning a constant value.")]
        protected object InterfaceLock => subscriberWrapper;

        public string TopicName { get; }
        public string CoherentGroup { get; }

        public Renlarex.Dds.Subscription.Subscriber DdsSubscriber => subscriberWrapper.Subscriber;

        protected Manager.BusNetworkManager BusManager { get; }

        /// <summary>
        /// Upper bound on how many samples a single TakeSamples call removes from the reader.
        /// </summary>
        protected int MaxSamplesPerRead { get; }

        /// <summary>
        /// Also serves as the InterfaceLock monitor, so locking on InterfaceLock and on this
        /// wrapper contend for the same lock.
        /// </summary>
        internal DdsSubscriber subscriberWrapper { get; }
        internal AbstractQosProfile qosProfile { get; }
        public SubscriberMonitoring MonitoringInfo { get; }

        /// <inheritdoc/>
        public void Dispose()
        {
            // The base Dispose(bool) does nothing; DataSubscriber overrides it to release its
            // reader and topic.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private readonly NodeLoggingProvider logger = new NodeLoggingProvider();

        internal void Initialize()
        {
            // Registration with the bus manager happens before the derived hook creates the DDS
            // reader.
            BusManager.TryAddSubscriber(this);
            logger.Info($"Initializing {GetType().Name} with QosProfile {qosProfile.GetType().Name} on Topic '{TopicName}'");
            DoInitialize();
        }

        internal void DeInitialize()
        {
            logger.Info($"Deinitializing {GetType().Name} with QosProfile {qosProfile.GetType().Name} on Topic '{TopicName}'");
            // The subscriber is removed from the bus manager before the derived hook disposes its
            // reader.
            BusManager.RemoveSubscriber(this);
            DoDeInitialize();
        }

        internal void Enable()
        {
            try
            {
                DoEnable();
            }
            catch (Omg.Dds.Core.Exceptions.AlreadyClosedException)
            {
                // A closed DDS entity during enabling is not propagated; the subscriber is torn
                // down instead and the exception is swallowed.
                DeInitialize();
            }
        }

        protected virtual void DoInitialize() { }

        protected virtual void DoDeInitialize() { }

        protected virtual void DoEnable() { }

        protected internal virtual void NotifySample(CalviliaSampleInfo sample) { }

        protected virtual void Dispose(bool disposing) { }

        protected DataReaderQos ConfigureMulticast(DataReaderQos dataReaderQos)
        {
            var multicastReceiveAddresses = new List<string>();
            qosProfile.MulticastSubscriptions?.ForEach(multicastConfig =>
            {
                // Each participant listens on its own port derived from the configured one, for
                // example MulticastPort 7500 with participant Id 3 gives port 7503.
                var portOffset = subscriberWrapper.Subscriber.Participant.Id;
                var multicastRxAddress = BusManager.TransportType.GetMulticastReceiveAddress(multicastConfig.DomainId, multicastConfig.MulticastGroup);
                dataReaderQos = dataReaderQos.WithTransportMulticast(multicastBuilder => {
                    multicastBuilder.WithValue(new TransportMulticastSettings { Port = multicastConfig.MulticastPort + portOffset, Receive = new[] { multicastRxAddress } });
                    // The address is recorded inside the builder callback, so only addresses
                    // actually handed to the QoS builder are reported.
                    multicastReceiveAddresses.Add(multicastRxAddress);
                });
                logger.Info($"Binding {BusManager.TransportType.TransportPrefix} multicast: Subscriber '{TopicName}' is listening on {multicastRxAddress} at {multicastConfig.MulticastPort + portOffset}");
            });

            // With no multicast subscriptions configured, the list stays empty and any earlier
            // MonitoringInfo value is left as it was.
            if (multicastReceiveAddresses.Count > 0)
            {
                MonitoringInfo.MulticastReceiveAddresses = multicastReceiveAddresses;
            }

            return dataReaderQos;
        }
    }
}
