/*
 * Obsolete reflection helper that returns the public instance properties carrying an attribute of
 * type T. It compares exact attribute types, so attributes derived from T do not match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    internal static class TypeExtensions
    {
        [Obsolete]
        public static IEnumerable<PropertyInfo> GetPropertiesOfType<T>(this Type type)
        {
            return type
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CustomAttributes
                    .Any(q => q.AttributeType == typeof(T)));
        }
    }
}
