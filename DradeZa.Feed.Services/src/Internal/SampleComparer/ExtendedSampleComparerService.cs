/*
 * Answers whether two samples of the same transport type carry equal data by handing them to a
 * comparer for that type. The factory creates a comparer the first time each type is used, and a
 * concurrent cache keyed by the sample type returns it on later calls.
 */
using System;
using System.Collections.Concurrent;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces.SampleComparer;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.SampleComparer
{
    internal class ExtendedSampleComparerService : ISampleComparerExtendedService
    {
        private readonly ISampleComparerFactory _sampleComparerFactory;
        private readonly ConcurrentDictionary<Type, ISampleComparer> _createdComparers = new();

        public ExtendedSampleComparerService(ISampleComparerFactory sampleComparerFactory)
        {
            Ensure.That(sampleComparerFactory, nameof(sampleComparerFactory)).IsNotNull();
            _sampleComparerFactory = sampleComparerFactory;
        }

        /// <summary>
        /// Initialize only raises the flag; it does not create or set up any comparer.
        /// </summary>
        public void Initialize() => Initialized = true;

        public bool SampleDataEquals<T>(T sample1, T sample2) where T : class, IDataTransportType
        {
            // The cached comparer is used exactly as the factory returns it.
            var comparer = (ISampleComparer<T>)_createdComparers.GetOrAdd(typeof(T), x => _sampleComparerFactory.CreateComparer<T>());
            bool result = !comparer.HasChanged(sample1, sample2);
            return result;
        }

        public bool Initialized { get; private set; }
    }
}
