/*
 * Presents an ICollection as an IReadOnlyCollection without copying it. Count and enumeration read
 * the underlying collection live, so its later changes show through, and a null collection fails
 * on first use.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using System.Collections;
    using System.Collections.Generic;

    internal class ReadOnlyActualCollection<T> : IReadOnlyCollection<T>
    {
        private readonly ICollection<T> _underlying;

        public ReadOnlyActualCollection(ICollection<T> underlying)
        {
            _underlying = underlying;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _underlying.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public int Count => _underlying.Count;
    }
}
