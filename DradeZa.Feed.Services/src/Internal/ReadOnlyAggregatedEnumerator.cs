/*
 * Chains several enumerators into one sequence, yielding every item of the first before moving on
 * to the next, in list order. The constructor copies the input to a list once and requires at
 * least one enumerator; a single index marks the active enumerator, which MoveNext advances and
 * which Current, Reset and Dispose act through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;

namespace DradeZa.Feed.Services.Internal
{
    internal sealed class ReadOnlyAggregatedEnumerator<TReadOnly> : IEnumerator<TReadOnly>
    {
        private readonly IList<IEnumerator<TReadOnly>> _enumerators;
        private int _enumeratorIndex;

        public ReadOnlyAggregatedEnumerator(IEnumerable<IEnumerator<TReadOnly>> enumerators)
        {
            Ensure.That(enumerators, nameof(enumerators)).IsNotNull();

            _enumerators = enumerators.ToList();
            
            Ensure.That(_enumerators, nameof(_enumerators)).HasItems();

            _enumeratorIndex = 0;
        }
        
        public bool MoveNext()
        {
            do
            {
                // When the active enumerator is exhausted, the index moves on and the next one is
                // tried, so empty enumerators are skipped; with enumerators of 2, 0 and 1 items,
                // three calls return true and the fourth false.
                if (_enumerators[_enumeratorIndex].MoveNext())
                    return true;

                ++_enumeratorIndex;
            }
            while (_enumeratorIndex != _enumerators.Count);

            // The loop leaves the index equal to Count; stepping back keeps it on the last
            // enumerator so Current and further MoveNext calls still index a real element.
            --_enumeratorIndex;
            return false;
        }

        public void Reset()
        {
            foreach (IEnumerator<TReadOnly> enumerator in _enumerators)
                enumerator.Reset();

            _enumeratorIndex = 0;
        }
        
        public void Dispose()
        {
            Dispose(true);
        }
        
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (IEnumerator<TReadOnly> enumerator in _enumerators)
                    enumerator.Dispose();

                _enumerators.Clear();
                _enumeratorIndex = 0;
            }
        }

        public TReadOnly Current => _enumerators[_enumeratorIndex].Current;

        object IEnumerator.Current => Current;
    }
}
