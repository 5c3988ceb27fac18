/*
 * Extends Json.NET's default contract resolver to drop every property whose CLR member name has
 * been registered, on whatever type declares it. Names must be registered before the resolver
 * first builds a type's contract, because Json.NET caches contracts per resolver instance.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Newtonsoft.Json.Serialization
{
    /// <summary>
    /// Leaves out properties by name, on every type.
    /// </summary>
    public class PropertyRenameAndIgnoreSerializerContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Uses the default ordinal, case-sensitive comparison, so "Name" and "name" are different
        /// entries.
        /// </summary>
        private readonly HashSet<string> _ignoredProperties = new HashSet<string>();

        public void IgnoreProperty(params string[] propertyNames)
        {
            foreach (var propertyName in propertyNames)
            {
                _ignoredProperties.Add(propertyName);
            }
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            // UnderlyingName is the member name in code, so a property renamed for JSON is still
            // matched by its code name.
            if (_ignoredProperties.Contains(property.UnderlyingName))
            {
                property.ShouldSerialize = _ => false;
                property.Ignored = true;
            }

            return property;
        }
    }
}
