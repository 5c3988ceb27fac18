using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
    /// <summary>
    /// Small helpers the publish and remote command handlers use.
    /// </summary>
    internal static class PublisherExtensions
    {
        /// <summary>
        /// The value stored under the key, or the default of the value type when the key is missing.
        /// </summary>
        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary != null && dictionary.TryGetValue(key, out var value) ? value : default;
        }

        /// <summary>
        /// Runs the action on the instance and returns the same instance, so an object can be
        /// filled in where it is created.
        /// </summary>
        public static T Let<T>(this T instance, Action<T> action)
        {
            action?.Invoke(instance);
            return instance;
        }
    }
}
