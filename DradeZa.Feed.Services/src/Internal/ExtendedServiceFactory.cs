/*
 * Resolves extended services from a SimpleInjector container and can run a setup action on them.
 * RegisterInitializer stores an action keyed by the exact generic type argument.
 * GetExtendedService runs that action on a resolved instance only while the instance reports that
 * it is not yet initialized. An action that sets Initialized, as
 * DdsNetworkSettingsFactory.Initialize does, therefore runs once per instance.
 */
using System;
using System.Collections.Generic;
using EnsureThat;
using SimpleInjector;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal
{
    /// <inheritdoc cref="IExtendedServiceFactory" />
    internal class ExtendedServiceFactory : IExtendedServiceFactory
    {
        private readonly Container _container;

        public ExtendedServiceFactory(Container container)
        {
            Ensure.That(container, nameof(container)).IsNotNull();
            _container = container;
        }

        private readonly Dictionary<Type, Action<IExtendedService>> _initializers = 
            new Dictionary<Type, Action<IExtendedService>>();

        private bool InitializerExists<TExtendedService>() where TExtendedService : IExtendedService
        {
            return _initializers.ContainsKey(typeof(TExtendedService));
        }

        private void Initialize<TExtendedService>(TExtendedService extendedService) where TExtendedService : IExtendedService
        {
            _initializers[typeof(TExtendedService)].Invoke(extendedService);
        }
        
        /// <summary>
        /// Gets the extended service.
        /// </summary>
        /// <typeparam name="TExtendedService">The type of the extended service.</typeparam>
        public TExtendedService GetExtendedService<TExtendedService>() where TExtendedService : class, IExtendedService
        {
            var extendedService = _container.GetInstance<TExtendedService>();
            // The cast throws InvalidCastException for a service that does not implement
            // IInitializable. The lookup uses TExtendedService exactly, so asking for a type other
            // than the one that was registered finds no initializer.
            if (!((IInitializable)extendedService).Initialized && InitializerExists<TExtendedService>())
            {
                Initialize(extendedService);
            }

            return extendedService;
        }

        /// <summary>
        /// Registers the initializer.
        /// </summary>
        /// <typeparam name="TExtendedService">The type of the extended service.</typeparam>
        /// <param name="initializer">The initializer.</param>
        public void RegisterInitializer<TExtendedService>(Action<TExtendedService> initializer)
            where TExtendedService : IExtendedService
        {
            // A second registration for the same type is silently ignored, so the first one wins.
            if (!_initializers.ContainsKey(typeof(TExtendedService)))
            {
                // The wrapper casts the stored IExtendedService back to TExtendedService, which
                // lets actions for different types share one dictionary.
                _initializers.Add(typeof(TExtendedService), x => initializer.Invoke((TExtendedService)x));    
            }
        }
    }
}
