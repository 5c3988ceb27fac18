/*
 * Declares a sample list that raises collection-change notifications and supports add-or-update
 * and removal of samples. It also declares a manager that exposes such a list, and an indexed list
 * that surfaces both collection and property change events.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface IObservedSampleListManager<T> : IObservedSampleListManager
{
    IObservedSampleList<T> ObservedSampleList { get; }
}

public interface IObservedSampleList<T> : INotifyCollectionChanged, IEnumerable<T>
{
    void AddOrUpdate(T sample);

    void Remove(T sample);
}

internal interface IObservingIndexedList : IIndexedList
{
    event NotifyCollectionChangedEventHandler CollectionChanged;
    event PropertyChangedEventHandler PropertyChanged;
}
