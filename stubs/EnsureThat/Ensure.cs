// Stands in for the Ensure.That / EnsureThat package (argument guards), not served here.
// Only the members the feed parts call: Ensure.That(value, name[, optsFn]) and EnsureArg.
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace EnsureThat
{
    /// <summary>Lets a guard call replace the default exception message.</summary>
    public delegate EnsureOptions OptsFn(in EnsureOptions options);

    public readonly struct EnsureOptions
    {
        private EnsureOptions(string customMessage)
        {
            CustomMessage = customMessage;
        }

        public string CustomMessage { get; }

        public EnsureOptions WithMessage(string message) => new EnsureOptions(message);
    }

    /// <summary>A value under test together with its parameter name.</summary>
    public class Param<T>
    {
        public Param(string name, T value, OptsFn optsFn = null)
        {
            Name = name;
            Value = value;
            OptsFn = optsFn;
        }

        public string Name { get; }
        public T Value { get; }
        public OptsFn OptsFn { get; }

        /// <summary>The caller's message when one was given, otherwise the default.</summary>
        internal string Message(string defaultMessage)
        {
            if (OptsFn == null)
                return defaultMessage;
            var options = OptsFn(default(EnsureOptions));
            return options.CustomMessage ?? defaultMessage;
        }
    }

    public static class Ensure
    {
        public static Param<T> That<T>(T value, [CallerArgumentExpression("value")] string paramName = null, OptsFn optsFn = null)
        {
            return new Param<T>(paramName, value, optsFn);
        }

        /// <summary>Same as the OptsFn overload, for options lambdas written without "in".</summary>
        public static Param<T> That<T>(T value, string paramName, Func<EnsureOptions, EnsureOptions> optsFn)
        {
            return new Param<T>(paramName, value, optsFn == null ? null : (in EnsureOptions options) => optsFn(options));
        }
    }

    /// <summary>Direct guards that return the checked value.</summary>
    public static class EnsureArg
    {
        public static T IsNotNull<T>(T value, [CallerArgumentExpression("value")] string paramName = null) where T : class
        {
            return Ensure.That(value, paramName).IsNotNull().Value;
        }

        public static string IsNotNullOrEmpty(string value, [CallerArgumentExpression("value")] string paramName = null)
        {
            return Ensure.That(value, paramName).IsNotNullOrEmpty().Value;
        }

        public static T HasItems<T>(T value, [CallerArgumentExpression("value")] string paramName = null) where T : class, IEnumerable
        {
            return Ensure.That(value, paramName).HasItems().Value;
        }
    }
}
