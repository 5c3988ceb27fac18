/*
 * Decides whether two samples of one transport type differ after blanking selected time fields on
 * both. Initialize compiles a delegate from the property map built in the constructor. The
 * delegate assigns defaults to StfTime and TimeCode wherever the type has those properties.
 * HasChanged runs the delegate on each sample and then uses the type's Equals. Without a delegate,
 * the samples are compared unmodified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using EnsureThat;
using Omg.Types;
using DradeZa.Feed.Infrastructure.Interfaces.SampleComparer;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.SampleComparer
{
    internal class SampleComparer<TSample> : ISampleComparer<TSample> where TSample : class, IDataTransportType
    {
        /// <summary>
        /// Holds TSample's public properties keyed by name; it is used only to find the properties
        /// to reset.
        /// </summary>
        private readonly IDictionary<string, System.Reflection.PropertyInfo> _properties;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        private delegate void PrepareSampleDelegate(TSample sample);

        /// <summary>
        /// Stays null until Initialize compiles at least one assignment.
        /// </summary>
        private PrepareSampleDelegate _prepareSample;

        public SampleComparer(ILoggingApplicationHandler loggingApplicationHandler)
        {
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();
            _loggingApplicationHandler = loggingApplicationHandler;
            _properties = typeof(TSample).GetProperties().ToDictionary(x => x.Name, x => x);
        }

        public void Initialize()
        {
            // A second call throws, so the delegate is built at most once.
            Ensure.That(Initialized, nameof(Initialized)).IsFalse();

            try
            {
                PrepareSamplePreCompareModification("StfTime", "TimeCode"); // Write "StfTime" and "TimeCode" into the ignorePropertyNames
                Initialized = true;
            }
            catch (Exception ex)
            {
                _loggingApplicationHandler.Error(ex, $"Error while initializing SampleComparer for \"{typeof(TSample).FullName}\".");
                Initialized = false;
            }
        }

        private void PrepareSamplePreCompareModification(params string[] ignorePropertyNames)
        {
            ParameterExpression sampleParameter = Expression.Parameter(typeof(TSample));
            var expressions = new List<Expression>();
            foreach (var propertyName in ignorePropertyNames)
            {
                try
                {
                    // Names the type lacks are skipped silently; a type with neither property gets
                    // no delegate.
                    if (_properties.ContainsKey(propertyName))
                    {
                        var property = _properties[propertyName];
                        var isNullableProperty = property.GetCustomAttribute<OptionalAttribute>(true) != null;
                        var left = Expression.Property(sampleParameter, propertyName);
                        // Optional reference-type properties reset to null. Every other type uses
                        // Activator.CreateInstance, which gives zero for value types and a new
                        // instance for reference types. It throws for types without a
                        // parameterless constructor, and the catch below logs that before moving
                        // on to the next name.
                        var defaultValue = isNullableProperty && !property.PropertyType.IsValueType ? null : Activator.CreateInstance(property.PropertyType);
                        var right = Expression.Constant(defaultValue, property.PropertyType);
                        var assign = Expression.Assign(left, right);
                        expressions.Add(assign);
                    }
                }
                catch (Exception ex)
                {
                    _loggingApplicationHandler.Error(ex, $"Error while initializing property exception in \"SampleComparer\" for \"{typeof(TSample).FullName}.{propertyName}\".");
                }
            }

            if (expressions.Any())
            {
                try
                {
                    var expressionBlock = Expression.Block(expressions);
                    Expression<PrepareSampleDelegate> lambda = Expression.Lambda<PrepareSampleDelegate>(expressionBlock, sampleParameter);
                    _prepareSample = lambda.Compile();
                }
                catch (Exception ex)
                {
                    _loggingApplicationHandler.Error(ex, $"Error while combining generated property exceptions in SampleComparer for \"{typeof(TSample).FullName}\".");
                }
            }
        }

        private bool DoHasChanged(TSample sample1, TSample sample2)
        {
            // The delegate writes into the caller's objects, so both samples keep the reset values
            // after the comparison returns.
            _prepareSample?.Invoke(sample1);
            _prepareSample?.Invoke(sample2);
            // Equality comes from TSample's Equals; with no override, this is reference equality.
            bool changed = !sample1.Equals(sample2);
            return changed;
        }
        
        public bool HasChanged(TSample sample1, TSample sample2)
        {
            Ensure.That(sample1, nameof(sample1)).IsNotNull();
            Ensure.That(sample2, nameof(sample2)).IsNotNull();
            return DoHasChanged(sample1, sample2);
        }

        public bool HasChanged(IDataTransportType sample1, IDataTransportType sample2)
        {
            Ensure.That(sample1, nameof(sample1)).IsNotNull();
            Ensure.That(sample2, nameof(sample2)).IsNotNull();

            // Runtime type checks let callers that hold only the interface type use this comparer.
            // A mismatch in either argument throws ArgumentException naming that argument.
            if (sample1 is not TSample s1)
                throw new ArgumentException($"The value given as {nameof(sample1)} is not of type {typeof(TSample).FullName}.", nameof(sample1));
            if (sample2 is not TSample s2)
                throw new ArgumentException($"The value given as {nameof(sample2)} is not of type {typeof(TSample).FullName}.", nameof(sample2));

            return DoHasChanged(s1, s2);
        }

        public bool Initialized { get; private set; }
    }
}
