using System;

#nullable enable

namespace Renlarex.Utility
{
    /// <summary>
    /// Checks for nullability and throws.
    /// </summary>
    internal static class Nullable
    {
        /// <summary>
        /// The same check for a plain call, as the files importing this class with "using static"
        /// make it; an import of that kind does not bring extension methods in as plain names.
        /// </summary>
        public static T NotNull<T>(T value, string? name = null)
            where T : class
        {
            return NotNull(value);
        }

        /// <summary>
        /// Check if the value is null and throws an ArgumentNullException if it is.
        /// </summary>
        /// <param name="value">The value to check for null</param>
        /// <returns>The value, if it is not null</returns>
        /// <typeparam name="T">The type of the value, it has to be a class</typeparam>
        /// <exception cref="ArgumentNullException">If the value is null</exception>
        public static T NotNull<T>(this T value)
            where T : class
        {
            // "is null" skips any overloaded == on T.
            if (value is null)
            {
                // The exception carries the type name, not the parameter name.
                throw new ArgumentNullException(typeof(T).Name);
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Check if the value are both null or return its equality as defined by this class type.
        /// </summary>
        /// <param name="value">The value to check against the reference</param>
        /// <param name="reference">The reference value</param>
        /// <returns>If both are null or the result of the value.Equals(reference)</returns>
        /// <typeparam name="T">The type of the value, it has to be a class and an IEquatable</typeparam>
        public static bool Equals<T>(this T? value, T? reference)
            where T : class, IEquatable<T>
        {
            // If either side is null, the result is true only when both are null.
            if (value is null || reference is null)
            {
                return value == reference;
            }
            else
            {
                // The IEquatable<T> overload is used, so no boxing or object.Equals dispatch
                // happens.
                return value.Equals(reference);
            }
        }
    }

    /// <summary>
    /// Specifies that an output may be null even if the corresponding type disallows it.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Field
        | AttributeTargets.Parameter
        | AttributeTargets.Property
        | AttributeTargets.ReturnValue,
        Inherited = false)]
    public class MaybeNullAttribute : Attribute
    {
    }

    /// <summary>
    /// Specifies that null is allowed as an input even if the corresponding type disallows it.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Field
        | AttributeTargets.Parameter
        | AttributeTargets.Property,
        Inherited = false)]
    public class AllowNullAttribute : Attribute
    {
    }
}
