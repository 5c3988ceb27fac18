/*
 * Lazily turns each given property into its ConfigurationPropertyAttribute, setting the
 * attribute's Name to the property's name before yielding it.
 */
using System.Collections.Generic;
using System.Reflection;
using DradeZa.Feed.Infrastructure.Configurations;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    internal static class PropertyInfoExtensions
    {
        public static IEnumerable<ConfigurationPropertyAttribute> GetConfigurationProperties(this IEnumerable<PropertyInfo> configurationProperties)
        {
            foreach (var property in configurationProperties)
            {
                // Each property must carry the attribute: without it the cast yields null, and
                // setting Name throws.
                var propertyAttribute = (ConfigurationPropertyAttribute)property.GetCustomAttribute(typeof(ConfigurationPropertyAttribute));
                propertyAttribute.Name = property.Name;
                yield return propertyAttribute;
            }
        }
    }
}
