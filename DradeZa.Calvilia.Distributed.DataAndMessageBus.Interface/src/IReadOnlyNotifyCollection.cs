using System.Collections.Generic;
using System.Collections.Specialized;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    /// <summary>
    /// A read-only collection of data instances that raises CollectionChanged when instances are
    /// added, replaced or removed.
    /// </summary>
    public interface IReadOnlyNotifyCollection<out T> : IReadOnlyCollection<T>, INotifyCollectionChanged
    {
    }
}
