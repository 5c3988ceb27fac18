using System;

namespace DradeZa.Feed.DataImport.Infrastructure.Extensions
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Returns <c>true</c> if the type has <typeparamref name="T"/> as direct base type or implements it, or <c>false</c> otherwise.
        /// </summary>
        public static bool Implements<T>(this Type type)
        {
            // Only the direct base type is checked, so deeper ancestors do not count.
            if (type.BaseType != null)
            {
                if (type.BaseType == typeof(T))
                    return true;
            }
            foreach (var interfaceType in type.GetInterfaces())
            {
                if (typeof(T) == interfaceType)
                    return true;
            }
            return false;
        }
    }
}
