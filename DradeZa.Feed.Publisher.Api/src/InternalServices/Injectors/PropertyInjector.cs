/*
 * Writes one injector's current value into one property of an item.
 */
using System.Reflection;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.Injectors;

namespace DradeZa.Feed.Publisher.Api.InternalServices.Injectors
{
    internal class PropertyInjector<TPropertyType> : IPropertyInjector where TPropertyType : new()
    {
        private readonly IGeneralInjector _injector;
        private readonly PropertyInfo _propertyInfo;

        public PropertyInjector(IGeneralInjector injector, PropertyInfo propertyInfo)
        {
            _injector = injector;
            _propertyInfo = propertyInfo;
        }

        public void Inject(object item)
        {
            // The value is fetched on every call, so each item gets the injector's state at
            // injection time; SetValue throws if the property has no setter.
            _propertyInfo.SetValue(item, _injector.GetValue<TPropertyType>());
        }
    }
}
