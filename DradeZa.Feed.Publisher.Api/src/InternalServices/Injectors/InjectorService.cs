/*
 * Adds values from a set of general injectors to matching properties of transport objects. Init
 * scans a transport type's public properties once for the names the injectors report. For each
 * match it builds a typed PropertyInjector through a reflected generic method and caches the list
 * per type; Inject then runs that cached list against an item. Init must come before Inject, and
 * each injector must already be ready for GetPropertyName and RegisterForInjection, as
 * StfTimeInjector requires its own Init first.
 */
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.Injectors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DradeZa.Feed.Publisher.Api.InternalServices.Injectors
{
    internal class InjectorService : IInjectorService, IInitializable
    {
        /// <summary>
        /// Per transport type, the property injectors found by Init; a type with no matching
        /// property gets no entry, so a later Init for it scans again.
        /// </summary>
        private readonly IDictionary<Type, IList<IPropertyInjector>> _propertyInjectors;

        private readonly IGeneralInjector[] _injectors;
        private readonly MethodInfo _genericElevatorMetodInfo;

        public InjectorService(params IGeneralInjector[] injectors)
        {
            _propertyInjectors = new Dictionary<Type, IList<IPropertyInjector>>();
            Ensure.That(injectors, nameof(injectors)).IsNotNull();
            _injectors = injectors;
            // Looked up once so CreatePropertyInjector can close this private generic method over
            // a property type only known at run time.
            _genericElevatorMetodInfo = GetType().GetMethod(nameof(CreateGenericPropertyInjector), BindingFlags.Instance | BindingFlags.NonPublic);
        }
        private IPropertyInjector CreateGenericPropertyInjector<TPropertyType>(IGeneralInjector injector, PropertyInfo propertyInfo)
            where TPropertyType : new()
        {
            injector.RegisterForInjection<TPropertyType>();
            return new PropertyInjector<TPropertyType>(injector, propertyInfo);
        }

        private IPropertyInjector CreatePropertyInjector(PropertyInfo propertyInfo, IGeneralInjector injector)
        {
            // Throws ArgumentException when the property type breaks the new() constraint, for
            // example a string property or a type without a public parameterless constructor.
            var propConverter = _genericElevatorMetodInfo.MakeGenericMethod(propertyInfo.PropertyType);
            return (IPropertyInjector)propConverter.Invoke(this, new object[] { injector, propertyInfo });
        }

        public void Init(Type transportType)
        {
            Ensure.That(transportType, nameof(transportType)).IsNotNull();
            if (_propertyInjectors.ContainsKey(transportType))
            {
                return;
            }
            var inits = new List<IPropertyInjector>();
            foreach (var injector in _injectors)
            {
                // Exact, case-sensitive name match; with StfTimeInjector only a property named
                // StfTime is picked.
                var prop = transportType.GetProperties().FirstOrDefault(x => x.Name.Equals(injector.GetPropertyName()));
                if (prop != null)
                {
                    inits.Add(CreatePropertyInjector(prop, injector));
                }
            }
            if (inits.Any())
            {
                _propertyInjectors.Add(transportType, inits);
            }
            Initialized = true;
        }

        public T Inject<T>(T item) where T : class
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);
            Ensure.That(item, nameof(item)).IsNotNull();
            // Lookup uses the static type T, so an object passed as a base type gets only the base
            // type's injectors, and a type never given to Init is returned unchanged.
            if (!_propertyInjectors.ContainsKey(typeof(T)))
            {
                return item;
            }
            foreach (var converter in _propertyInjectors[typeof(T)])
            {
                converter.Inject(item);
            }
            return item;
        }
        public bool Initialized { get; private set; }
    }
}
