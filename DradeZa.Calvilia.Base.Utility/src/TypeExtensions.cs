using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DradeZa.Calvilia.Base.Utility
{
    /// <summary>
    /// Extensions to make the task to reflect a type easier
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.CodeDom.Compiler.GeneratedCode("Utility", "1.0")]
    internal static class TypeExtensions
    {
        /// <summary>
        /// Check if the given type is an <see cref="IEnumerable"/> or <see cref="IEnumerable{T}"/>
        /// </summary>
        /// <param name="type">Type to check if it's an <see cref="IEnumerable"/> or <see cref="IEnumerable{T}"/></param>
        public static bool IsIEnumerable(this Type type)
        {
            // Simple case: direct or indirect type
            if (!type.IsGenericType)
            {
                if (typeof(System.Collections.IEnumerable) == type)
                {
                    return true;
                }

                if (type.FindInterfaces((ty, obj) => ty == typeof(System.Collections.IEnumerable), null).FirstOrDefault() != null)
                {
                    return true;
                }
            }
            // Generic type : direct generic type
            else
            {
                if (type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>))
                {
                    return true;
                }

                if (type.FindInterfaces((ty, obj) => ty.IsGenericType && ty.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>), null).FirstOrDefault() != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if the given type is an <see cref="IList"/> or <see cref="IList{T}"/>
        /// </summary>
        /// <param name="type">Type to check if it's an <see cref="IList"/> or <see cref="IList{T}"/></param>
        public static bool IsIList(this Type type)
        {
            // Simple case: direct or indirect type
            if (!type.IsGenericType)
            {
                if (typeof(System.Collections.IList) == type)
                {
                    return true;
                }

                if (type.FindInterfaces((ty, obj) => ty == typeof(System.Collections.IList) || (ty.IsGenericType && ty.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IReadOnlyList<>)), null).FirstOrDefault() != null)
                {
                    return true;
                }
            }
            // Generic type : direct generic type
            else
            {
                var genericType = type.GetGenericTypeDefinition();
                if (genericType == typeof(System.Collections.Generic.IList<>) || genericType == typeof(System.Collections.Generic.IReadOnlyList<>))
                {
                    return true;
                }

                if (type.FindInterfaces((ty, obj) =>
                {
                    if (!ty.IsGenericType)
                    {
                        return false;
                    }

                    var genericTypeIntern = ty.GetGenericTypeDefinition();
                    if (genericTypeIntern == typeof(System.Collections.Generic.IList<>) || genericTypeIntern == typeof(System.Collections.Generic.IReadOnlyList<>))
                    {
                        return true;
                    }

                    return false;
                }, null).FirstOrDefault() != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if the given type is an <see cref="ICollection"/> or <see cref="ICollection{T}"/>
        /// </summary>
        /// <param name="type">Type to check if it's an <see cref="ICollection"/> or <see cref="ICollection{T}"/></param>
        public static bool IsICollection(this Type type)
        {
            // Simple case: direct or indirect type
            if (!type.IsGenericType)
            {
                if (typeof(System.Collections.ICollection) == type)
                {
                    return true;
                }

                if (type.FindInterfaces((ty, obj) => ty == typeof(System.Collections.ICollection) || (ty.IsGenericType && ty.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IReadOnlyCollection<>)), null).FirstOrDefault() != null)
                {
                    return true;
                }
            }
            // Generic type : direct generic type
            else
            {
                var genericType = type.GetGenericTypeDefinition();
                if (genericType == typeof(System.Collections.Generic.ICollection<>) || genericType == typeof(System.Collections.Generic.IReadOnlyCollection<>))
                {
                    return true;
                }

                if (type.FindInterfaces((ty, obj) =>
                {
                    if (!ty.IsGenericType)
                    {
                        return false;
                    }

                    var genericTypeIntern = ty.GetGenericTypeDefinition();
                    if (genericTypeIntern == typeof(System.Collections.Generic.ICollection<>) || genericTypeIntern == typeof(System.Collections.Generic.IReadOnlyCollection<>))
                    {
                        return true;
                    }

                    return false;
                }, null).FirstOrDefault() != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if the given type is an <see cref="IDictionary"/> or <see cref="IDictionary{TKey,TValue}"/>
        /// </summary>
        /// <param name="type">Type to check if it's an <see cref="IDictionary"/> or <see cref="IDictionary{TKey,TValue}"/></param>
        public static bool IsIDictionary(this Type type)
        {
            // Simple case: direct or indirect type
            if (!type.IsGenericType)
            {
                if (typeof(System.Collections.IDictionary) == type)
                {
                    return true;
                }

                if (type.FindInterfaces((ty, obj) => ty == typeof(System.Collections.IDictionary) || (ty.IsGenericType && ty.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IReadOnlyDictionary<,>)), null).FirstOrDefault() != null)
                {
                    return true;
                }
            }
            // Generic type : direct generic type
            else
            {
                var genericType = type.GetGenericTypeDefinition();
                if (genericType == typeof(System.Collections.Generic.IDictionary<,>) || genericType == typeof(System.Collections.Generic.IReadOnlyDictionary<,>))
                {
                    return true;
                }

                if (type.FindInterfaces((ty, obj) =>
                {
                    if (!ty.IsGenericType)
                    {
                        return false;
                    }

                    var genericTypeIntern = ty.GetGenericTypeDefinition();
                    if (genericTypeIntern == typeof(System.Collections.Generic.IDictionary<,>) || genericTypeIntern == typeof(System.Collections.Generic.IReadOnlyDictionary<,>))
                    {
                        return true;
                    }

                    return false;
                }, null).FirstOrDefault() != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if the given class type inherits from a baseclass (including generic resolution)
        /// </summary>
        public static Type FindGenericParent(this Type rootType, Type parentType)
        {
            if (parentType == null)
            {
                throw new ArgumentNullException("parentType");
            }

            if (rootType == null)
            {
                throw new ArgumentNullException("rootType");
            }

            if (!parentType.IsGenericType)
            {
                // we cannot find a generic parent if the "class" we want to match against is not a generic type definition
                return null;
            }

            Type currentType = rootType;

            while ((currentType != null) && (currentType != typeof(Object)))
            {
                if (!currentType.IsGenericType)
                {
                    // we reached a non generic type
                    // continue up the hierarchy
                    currentType = currentType.BaseType;
                    continue;
                }

                if (currentType.GetGenericTypeDefinition() == parentType)
                {
                    // We found the type we are searching
                    return currentType;
                }
                else
                {
                    // continue up the hierarchy
                    currentType = currentType.BaseType;
                    continue;
                }
            }

            // unable to find any type in the hierachy matching the GenericTypeDefinition
            return null;
        }
    }
}
