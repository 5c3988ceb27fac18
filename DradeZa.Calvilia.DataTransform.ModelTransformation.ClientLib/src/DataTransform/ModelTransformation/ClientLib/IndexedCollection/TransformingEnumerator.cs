/*
 * Wraps an existing enumerator and converts its elements lazily. MoveNext and Reset pass straight
 * through, and Current runs the converter on every read rather than once per element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.DataTransform.ModelTransformation.ClientLib.IndexedCollection
{
    [ExcludeFromCodeCoverage]
    internal class TransformingEnumerator<TOrigin, TResult> : IEnumerator<TResult>
    {
        private readonly Func<TOrigin, TResult> _converter;
        private readonly IEnumerator<TOrigin> _underlyingEnumerator;

        public TransformingEnumerator(IEnumerable<TOrigin> underlyingEnumerable, Func<TOrigin, TResult> converter)
        {
            _converter = converter;
            // The source enumerator is obtained here, so a null enumerable fails at construction.
            _underlyingEnumerator = underlyingEnumerable.GetEnumerator();
        }

        public bool MoveNext()
        {
            return _underlyingEnumerator.MoveNext();
        }

        public void Reset()
        {
            _underlyingEnumerator.Reset();
        }

        /// <summary>
        /// Each read calls the converter again, so repeated reads at one position give fresh
        /// results.
        /// </summary>
        public TResult Current => _converter(_underlyingEnumerator.Current);

        object IEnumerator.Current => Current;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _underlyingEnumerator?.Dispose();
            }
        }
    }
}
