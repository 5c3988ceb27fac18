/*
 * Returns a type's properties in a stable order: the delegate's list for that type when it yields
 * one or more entries, otherwise the reflected properties sorted by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace System
{
    public static class ReflectionExtensions
    {
        public static PropertyInfo[] GetPropertiesOrdered(this Type type,
            Func<Type, IReadOnlyList<PropertyInfo>> businessModelPropertiesDelegate)
        {
            var businessModelProps = businessModelPropertiesDelegate?.Invoke(type);
            if (businessModelProps?.Any() == true)
            {
                return businessModelProps.ToArray();
            }

            // Without flags this takes all public properties, instance and static.
            var props = type.GetProperties();
            return props.OrderProperties().ToArray();
        }

        public static PropertyInfo[] GetPropertiesOrdered(this Type type,
            BindingFlags bindingFlags, 
            Func<Type, IReadOnlyList<PropertyInfo>> businessModelPropertiesDelegate)
        {
            var businessModelProps = businessModelPropertiesDelegate?.Invoke(type);
            if (businessModelProps?.Any() == true)
            {
                return businessModelProps.ToArray();
            }

            var props = type.GetProperties(bindingFlags);
            return props.OrderProperties().ToArray();
        }

        private static IEnumerable<PropertyInfo> OrderProperties(this IEnumerable<PropertyInfo> properties)
        {
            // Sorting uses the default string comparer, which is culture-sensitive rather than
            // ordinal.
            return properties.OrderBy(p => p.Name);
        }
    }
}
