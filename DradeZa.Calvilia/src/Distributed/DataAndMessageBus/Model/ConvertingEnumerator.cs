/*
 * Wraps an enumerator and converts each element as it is read. MoveNext, Reset and Dispose go
 * straight to the wrapped source.
 */
using System.Collections;
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal sealed partial class ConvertingEnumerator<TIn, TOut> : IEnumerator<TOut>
    {
        public void Dispose()
        {
            _source.Dispose();
        }

        public bool MoveNext()
        {
            return _source.MoveNext();
        }

        public void Reset()
        {
            _source.Reset();
        }

        /// <summary>
        /// The converter runs on every read of Current, so reading it twice calls the converter
        /// twice and can return two different objects.
        /// </summary>
        public TOut Current { get { return _converter(_source.Current); } }

        object IEnumerator.Current { get { return Current; } }
    }
}
