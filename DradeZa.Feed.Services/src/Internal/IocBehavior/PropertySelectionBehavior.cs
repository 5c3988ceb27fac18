using System;
using System.Reflection;
using SimpleInjector.Advanced;

namespace DradeZa.Feed.Services.Internal.IocBehavior
{
    /// <summary>
    /// Lets the container inject exactly the properties that carry <typeparamref name="TAttribute"/>.
    /// </summary>
    internal class PropertySelectionBehavior<TAttribute> : IPropertySelectionBehavior
        where TAttribute : Attribute
    {
        public bool SelectProperty(Type implementationType, PropertyInfo propertyInfo) =>
            propertyInfo.GetCustomAttribute<TAttribute>() != null;
    }
}
