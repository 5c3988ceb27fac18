/*
 * Keeps a set of indices over an observed sample list in step with that list. The constructor
 * subscribes to the source's CollectionChanged event. Each change is applied to every index first
 * and then forwarded unchanged through this class's own CollectionChanged event, so listeners see
 * indices that are already updated. Dispose removes the subscription.
 */
#region Usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DradeZa.Feed.Infrastructure.Collections;
using DradeZa.Feed.Infrastructure.Interfaces;

#endregion

namespace DradeZa.Feed.Services.Internal.IndexedLinq
{
  internal class ObservingSampleIndexSet<T> : IndexSet<T>, IObservingSampleIndexedList
    ,IIndexedList
  {
    #region Fields

    private readonly IObservedSampleList<T> _source;

    #endregion

    #region C'tor

    public ObservingSampleIndexSet(IObservedSampleList<T> source, IIndexSpecification<T> indexSpecification,
      IExecutionPlanBuilder executionPlanBuilder) : base(source, indexSpecification, executionPlanBuilder)
    {
      _source = source;
      _source.CollectionChanged += SourceOnCollectionChanged;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Removes each old item from every index; Values is copied to a list before iterating.
    /// </summary>
    private void RemoveItems(IEnumerable oldItems)
    {
      oldItems.Cast<T>().ForEach(
        item => { IndexDictionary.Values.ToList().ForEach(index => index.Remove(item)); });
    }

    private void AddItems(IEnumerable oldItems)
    {
      oldItems.Cast<T>().ForEach(
        item => { IndexDictionary.Values.ToList().ForEach(index => index.Add(item)); });
    }

    /// <summary>
    /// Discards all indices and builds them again from the full source, since a reset event carries
    /// no item lists.
    /// </summary>
    private void Reset()
    {
      IndexDictionary.Clear();
      SetupIndices(Source);
    }

    /// <summary>
    /// Replace is handled as a removal of the old items followed by an add of the new ones; Move
    /// and any other action leave the indices unchanged but are still forwarded.
    /// </summary>
    private void SourceOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Reset:
          Reset();
          break;
        case NotifyCollectionChangedAction.Replace:
          RemoveItems(e.OldItems);
          AddItems(e.NewItems);
          break;
        case NotifyCollectionChangedAction.Remove:
          RemoveItems(e.OldItems);
          break;
        case NotifyCollectionChangedAction.Add:
          AddItems(e.NewItems);
          break;
      }

      // Forwards the source's original sender, not this instance.
      CollectionChanged?.Invoke(sender, e);
    }

    #endregion

    #region Events

    [SuppressMessage("Microsoft.Design", "CA1030:DoNotRaiseEventsInOnPropertyChange", Justification = "CollectionChanged Event should be raised here")]
    public event NotifyCollectionChangedEventHandler
      CollectionChanged;

    #endregion

    #region Implementation of IDisposable

    /// <summary>
    /// Until this is called, the source keeps a reference to this set through the handler.
    /// </summary>
    public void Dispose()
    {
      _source.CollectionChanged -= SourceOnCollectionChanged;
    }

    #endregion
  }
}
