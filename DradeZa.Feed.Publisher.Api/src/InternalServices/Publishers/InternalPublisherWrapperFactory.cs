/*
 * Turns transport channel configurations into bus participants on the data message bus and wraps
 * those participants for publishing. GetTransportChannelConfigs produces the configurations from a
 * participant config and the known service contract types. CreateTransportChannel builds the
 * subscriber, replicator or publisher that each configuration asks for.
 * CreateTransportChannelWrapper pairs a participant with its configuration, the logging handler
 * and a fresh sample comparer. The four dependencies are fixed at construction and shared by every
 * call, and the factory keeps no other state.
 */
using System;
using System.Collections.Generic;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.SampleComparer;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Replicator;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

namespace DradeZa.Feed.Publisher.Api.InternalServices.Publishers
{
    /// <summary>
    /// Creates the bus participant of a transport channel on the data message bus and wraps it for
    /// the publisher manager. The participant kind follows the channel configuration: a data
    /// subscriber or a data replicator where the configuration names one, a data publisher otherwise.
    /// </summary>
    internal class InternalPublisherWrapperFactory : IInternalPublisherWrapperFactory
    {
        private readonly IInternalDataMessageBusHandler _internalDataMessageBusHandler;
        private readonly IAssemblyServiceContractManager _assemblyServiceContractManager;
        private readonly ISampleComparerFactory _sampleComparerFactory;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        public InternalPublisherWrapperFactory(
            IInternalDataMessageBusHandler internalDataMessageBusHandler,
            IAssemblyServiceContractManager assemblyServiceContractManager,
            ISampleComparerFactory sampleComparerFactory,
            ILoggingApplicationHandler loggingApplicationHandler)
        {
            // Each dependency is checked before any field is set, so a null argument makes
            // EnsureThat throw and no half-built factory exists.
            Ensure.That(internalDataMessageBusHandler, nameof(internalDataMessageBusHandler)).IsNotNull();
            Ensure.That(assemblyServiceContractManager, nameof(assemblyServiceContractManager)).IsNotNull();
            Ensure.That(sampleComparerFactory, nameof(sampleComparerFactory)).IsNotNull();
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();
            _internalDataMessageBusHandler = internalDataMessageBusHandler;
            _assemblyServiceContractManager = assemblyServiceContractManager;
            _sampleComparerFactory = sampleComparerFactory;
            _loggingApplicationHandler = loggingApplicationHandler;
        }

        public IBusParticipant CreateTransportChannel<TTransport>(TransportChannelConfig configuration) where TTransport : class, IDataTransportType, new()
        {
            Ensure.That(configuration, nameof(configuration)).IsNotNull();

            var participantType = configuration.ParticipantType;
            // The open generic definition is taken because ParticipantType holds a closed type.
            // For example, typeof(DataSubscriber<Foo>) becomes DataSubscriber<>, which the checks
            // below can match, while a null or non-generic type yields null.
            var definition = participantType != null && participantType.IsGenericType ? participantType.GetGenericTypeDefinition() : null;

            if (definition == typeof(DataSubscriber<>))
            {
                return _internalDataMessageBusHandler.CreateSubscriber<TTransport>(configuration);
            }

            if (definition == typeof(DataReplicator<>))
            {
                return _internalDataMessageBusHandler.CreateReplicator<TTransport>(configuration);
            }

            // Every other case gets a publisher, including a null ParticipantType or a generic
            // type other than the two above. The generic argument of ParticipantType plays no part
            // in the choice; only its open definition and TTransport do.
            return _internalDataMessageBusHandler.CreatePublisher<TTransport>(configuration);
        }

        public IInternalPublisherWrapper CreateTransportChannelWrapper<T>(IBusParticipant busParticipant, TransportChannelConfig configuration) where T : class, IDataTransportType, new()
        {
            Ensure.That(busParticipant, nameof(busParticipant)).IsNotNull();
            Ensure.That(configuration, nameof(configuration)).IsNotNull();

            // Each wrapper gets its own comparer created for T, so wrappers built here never share
            // a comparer instance.
            return new InternalPublisherWrapper<T>(_loggingApplicationHandler, busParticipant, configuration, _sampleComparerFactory.CreateComparer<T>());
        }

        public IEnumerable<TransportChannelConfig> GetTransportChannelConfigs(IParticipantConfig participantConfig, bool standalone)
        {
            Ensure.That(participantConfig, nameof(participantConfig)).IsNotNull();

            // The service contract types are fetched anew on every call and passed on with
            // standalone unchanged; the participant config decides which configurations come back.
            return participantConfig.GetBusConfigurations(_assemblyServiceContractManager.GetServiceContractTypes(), standalone);
        }
    }
}
