/*
 * Makes Json.NET emit properties in a fixed order, taken from a supplied per-type list or, failing
 * that, from reflection sorted by name. CreateProperties takes the base properties, keeps only
 * those found in that order and numbers them by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EnsureThat;

namespace Newtonsoft.Json.Serialization
{
    public class OrderedDefaultContractResolver : DefaultContractResolver
    {
        private readonly BindingFlags _bindingFlags;
        private readonly Func<Type, IReadOnlyList<PropertyInfo>> _businessModelInfoOrderedDelegate;

        public OrderedDefaultContractResolver(Func<Type, IReadOnlyList<PropertyInfo>> businessModelInfoOrderedDelegate)
        {
            Ensure.That(businessModelInfoOrderedDelegate, nameof(businessModelInfoOrderedDelegate)).IsNotNull();
            _businessModelInfoOrderedDelegate = businessModelInfoOrderedDelegate;
        }

        /// <summary>
        /// Leaves the delegate null, so order comes from reflection with these flags; passing
        /// default flags falls back to the no-flags lookup.
        /// </summary>
        public OrderedDefaultContractResolver(BindingFlags bindingFlags)
        {
            _bindingFlags = bindingFlags;
        }

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var list = base.CreateProperties(type, memberSerialization);
            return GetOrderedJsonProperties(type, list, _businessModelInfoOrderedDelegate).ToList();
        }

        private IEnumerable<JsonProperty> GetOrderedJsonProperties(Type type, IList<JsonProperty> jsonProperties, Func<Type, IReadOnlyList<PropertyInfo>> businessModelInfoOrderedDelegate)
        {
            var orderedProperties = _bindingFlags == default
                ? type.GetPropertiesOrdered(businessModelInfoOrderedDelegate)
                : type.GetPropertiesOrdered(_bindingFlags, businessModelInfoOrderedDelegate);

            for (var i = 0; i < orderedProperties.Length; i++)
            {
                // SingleOrDefault throws if two base properties share one underlying name.
                var jsonProperty = jsonProperties.SingleOrDefault(p => p.UnderlyingName == orderedProperties[i].Name);
                if (jsonProperty == null)
                {
                    // A listed property that Json.NET did not produce is skipped but still uses up
                    // its index: list [A, B, C] with base B and C gives B order 1 and C order 2.
                    // Base members missing from the list are left out entirely.
                    continue;
                }

                jsonProperty.Order = i;
                yield return jsonProperty;
            }
        }
    }
}
