// Stands in for the Ensure.That / EnsureThat package (argument guards), not served here.
// The checks the feed parts chain after Ensure.That(...); each returns the Param for chaining.
// They sit in the global namespace because several callers import only the Ensure class
// (using Ensure = EnsureThat.Ensure) and still chain the checks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;

public static class EnsureObjectParamExtensions
{
    public static Param<T> IsNotNull<T>(this Param<T> param)
    {
        if (param.Value == null)
            throw new ArgumentNullException(param.Name, param.Message("Value can not be null."));
        return param;
    }

    public static Param<T> IsNotDefault<T>(this Param<T> param) where T : struct
    {
        if (EqualityComparer<T>.Default.Equals(param.Value, default(T)))
            throw new ArgumentException(param.Message($"Value can not be default({typeof(T).Name})."), param.Name);
        return param;
    }

    public static Param<T> Is<T>(this Param<T> param, T expected)
    {
        if (!EqualityComparer<T>.Default.Equals(param.Value, expected))
            throw new ArgumentException(param.Message($"Value '{param.Value}' is not '{expected}'."), param.Name);
        return param;
    }

    public static Param<T> IsNot<T>(this Param<T> param, T notExpected)
    {
        if (EqualityComparer<T>.Default.Equals(param.Value, notExpected))
            throw new ArgumentException(param.Message($"Value can not be '{notExpected}'."), param.Name);
        return param;
    }

    /// <summary>The type held by the param must list <typeparamref name="TInterface"/> among its interfaces.</summary>
    public static Param<Type> Implements<TInterface>(this Param<Type> param)
    {
        param.IsNotNull();
        if (!param.Value.GetInterfaces().Contains(typeof(TInterface)))
            throw new TypeDoesNotImplementInterfaceException(param, typeof(TInterface));
        return param;
    }
}

public static class EnsureBoolParamExtensions
{
    public static Param<bool> IsTrue(this Param<bool> param)
    {
        if (!param.Value)
            throw new ArgumentException(param.Message("Expected value to be true."), param.Name);
        return param;
    }

    public static Param<bool> IsFalse(this Param<bool> param)
    {
        if (param.Value)
            throw new ArgumentException(param.Message("Expected value to be false."), param.Name);
        return param;
    }
}

public static class EnsureComparableParamExtensions
{
    public static Param<T> IsLt<T>(this Param<T> param, T limit) where T : IComparable<T>
    {
        if (param.Value.CompareTo(limit) >= 0)
            throw new ArgumentOutOfRangeException(param.Name, param.Value, param.Message($"Value must be less than {limit}."));
        return param;
    }

    public static Param<T> IsGt<T>(this Param<T> param, T limit) where T : IComparable<T>
    {
        if (param.Value.CompareTo(limit) <= 0)
            throw new ArgumentOutOfRangeException(param.Name, param.Value, param.Message($"Value must be greater than {limit}."));
        return param;
    }

    /// <summary>Both bounds are inclusive.</summary>
    public static Param<T> IsInRange<T>(this Param<T> param, T min, T max) where T : IComparable<T>
    {
        if (param.Value.CompareTo(min) < 0 || param.Value.CompareTo(max) > 0)
            throw new ArgumentOutOfRangeException(param.Name, param.Value, param.Message($"Value must be between {min} and {max}."));
        return param;
    }
}

public static class EnsureStringParamExtensions
{
    public static Param<string> IsNotNullOrEmpty(this Param<string> param)
    {
        param.IsNotNull();
        if (param.Value.Length == 0)
            throw new ArgumentException(param.Message("Empty string is not allowed."), param.Name);
        return param;
    }

    public static Param<string> IsNotNullOrWhiteSpace(this Param<string> param)
    {
        param.IsNotNull();
        if (string.IsNullOrWhiteSpace(param.Value))
            throw new ArgumentException(param.Message("Empty or white space string is not allowed."), param.Name);
        return param;
    }

    /// <summary>Null passes; only an empty or white space string fails.</summary>
    public static Param<string> IsNotEmptyOrWhiteSpace(this Param<string> param)
    {
        if (param.Value != null && string.IsNullOrWhiteSpace(param.Value))
            throw new ArgumentException(param.Message("Empty or white space string is not allowed."), param.Name);
        return param;
    }

    /// <summary>Null passes; only an empty string fails.</summary>
    public static Param<string> IsNotEmpty(this Param<string> param)
    {
        if (param.Value != null && param.Value.Length == 0)
            throw new ArgumentException(param.Message("Empty string is not allowed."), param.Name);
        return param;
    }

    /// <summary>Both bounds are inclusive; null fails.</summary>
    public static Param<string> HasLengthBetween(this Param<string> param, int minLength, int maxLength)
    {
        param.IsNotNull();
        int length = param.Value.Length;
        if (length < minLength || length > maxLength)
            throw new ArgumentOutOfRangeException(param.Name, length, param.Message($"String length must be between {minLength} and {maxLength}."));
        return param;
    }
}

public static class EnsureGuidParamExtensions
{
    public static Param<Guid> IsNotEmpty(this Param<Guid> param)
    {
        if (param.Value == Guid.Empty)
            throw new ArgumentException(param.Message("Empty Guid is not allowed."), param.Name);
        return param;
    }
}

public static class EnsureCollectionParamExtensions
{
    /// <summary>Null fails with ArgumentNullException, an empty sequence with ArgumentException.</summary>
    public static Param<T> HasItems<T>(this Param<T> param) where T : class, IEnumerable
    {
        param.IsNotNull();
        if (!param.Value.Cast<object>().Any())
            throw new ArgumentException(param.Message("Empty collection is not allowed."), param.Name);
        return param;
    }
}
