/*
 * Wraps an enumerator of TIn and exposes it as an enumerator of TOut. The converter runs each time
 * Current is read, so reading Current twice converts the same element twice. MoveNext, Reset and
 * Dispose pass straight through to the wrapped enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal sealed class ConvertingEnumerator<TIn, TOut> : IEnumerator<TOut>
    {
        private readonly IEnumerator<TIn> _baseEnumerator;
        private readonly Func<TIn, TOut> _converter;

        public ConvertingEnumerator(IEnumerator<TIn> baseEnumerator, Func<TIn, TOut> converter)
        {
            _baseEnumerator = baseEnumerator;
            _converter = converter;
        }

        public void Dispose()
        {
            _baseEnumerator.Dispose();
        }

        public bool MoveNext()
        {
            return _baseEnumerator.MoveNext();
        }

        public void Reset()
        {
            _baseEnumerator.Reset();
        }

        public TOut Current => _converter(_baseEnumerator.Current);

        object IEnumerator.Current => Current;
    }
}
