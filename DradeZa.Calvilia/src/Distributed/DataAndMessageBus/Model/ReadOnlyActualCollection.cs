using System.Collections;
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal partial class ReadOnlyActualCollection<T> : IReadOnlyCollection<T>
    {
        /// <summary>
        /// Enumerates the map's live values, not a copy, so a concurrent update from RENLAREX makes the
        /// enumeration throw InvalidOperationException.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            // This is how RENLAREX sets the HashMap when updating. Actually tested that the call on the collection fails with InvalidOperation exception throw in update call!
            return this.hashMap.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Count is read from the same live map, so it can change between reading it and
        /// enumerating.
        /// </summary>
        public int Count => this.hashMap.Count;
    }
}
