using System;
using System.Collections.Specialized;

namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// An indexed list that follows an observed sample list through its change events until it is
/// disposed; the events are passed on after the indexes are updated.
/// </summary>
internal interface IObservingSampleIndexedList : IIndexedList, IDisposable
{
    event NotifyCollectionChangedEventHandler CollectionChanged;
}
