/*
 * Hands out per-transport injector services once a list of general injectors has been initialized
 * with a multicast group. Initialize must run first: it pushes the group into every injector and
 * sets Initialized. GetInjectorService checks that flag, then resolves a new service from the
 * container and binds it to the transport type.
 */
namespace DradeZa.Feed.Publisher.Api.InternalServices
{
    using System;
    using System.Collections.Generic;
    using EnsureThat;
    using SimpleInjector;
    using DradeZa.Feed.Infrastructure.Interfaces;
    using DradeZa.Feed.Infrastructure.Models;
    using DradeZa.Feed.Publisher.Infrastructure.Interfaces.Injectors;
    using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;

    internal class InjectorServiceFactory : IInjectorServiceFactory
    {
        private readonly Container _container;

        private readonly IList<IGeneralInjector> _injectors;

        public InjectorServiceFactory(Container container, IList<IGeneralInjector> injectors)
        {
            Ensure.That(container, "container").IsNotNull();
            _container = container;
            // The list may be null. Publisher registers two singleton injectors as a collection,
            // and the container resolves them into this list.
            _injectors = injectors;
        }

        /// <inheritdoc />
        public void Initialize(int multiCastGroup)
        {
            // With a null list, Initialized stays false, so any later GetInjectorService call
            // fails its Ensure check.
            if (_injectors == null)
            {
                return;
            }

            foreach (var injector in _injectors)
            {
                injector.Init(multiCastGroup);
            }

            Initialized = true;
        }

        /// <inheritdoc />
        public IInjectorService GetInjectorService(Type transportType, ParticipantType participantType)
        {
            Ensure.That(Initialized, "Initialized").Is(true);
            Ensure.That(transportType, "transportType").IsNotNull();

            // For every participant type except TimeCommunicationInterface, a container-built
            // service is initialized with the transport type and returned. For that one type the
            // caller gets null.
            if (participantType != ParticipantType.TimeCommunicationInterface)
            {
                var timeInjector = _container.GetInstance<IInjectorService>();
                timeInjector.Init(transportType);
                return timeInjector;
            }

            return null;
        }

        /// <inheritdoc />
        public bool Initialized { get; private set; }
    }
}
