/*
 * Holds the current samples of one transport type, with at most one sample for each set of key
 * values, matched through HasMatchingKeys. Every add, replace or removal is made under a lock, and
 * the CollectionChanged event is raised only after the lock is released. Handlers may therefore
 * read the list, though it may already have changed again. Enumeration works on a snapshot copy.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.IndexedLinq
{
  /// <summary>
  /// The current samples of one transport type, one per key. A sample whose keys match a held one
  /// replaces it; every change is raised as a collection change after it is made.
  /// </summary>
  internal class ObservedSampleList<T> : IObservedSampleList<T>
    where T : IDataTransportType
  {
    private readonly object _syncRoot = new object();
    private readonly List<T> _samples;

    public ObservedSampleList(IEnumerable<T> samples)
    {
      // The constructor raises no events. When the input holds two samples with the same keys, the
      // later one is kept at the position of the first.
      _samples = new List<T>();
      foreach (var sample in samples ?? Enumerable.Empty<T>())
      {
        var index = _samples.FindIndex(p => p.HasMatchingKeys(sample));
        if (index < 0)
        {
          _samples.Add(sample);
        }
        else
        {
          _samples[index] = sample;
        }
      }
    }

    public event NotifyCollectionChangedEventHandler CollectionChanged;

    public void AddOrUpdate(T sample)
    {
      NotifyCollectionChangedEventArgs args;
      lock (_syncRoot)
      {
        // A linear search by keys, so each update costs time in proportion to the number of
        // samples held.
        var index = _samples.FindIndex(p => p.HasMatchingKeys(sample));
        if (index < 0)
        {
          _samples.Add(sample);
          args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, sample);
        }
        else
        {
          var old = _samples[index];
          _samples[index] = sample;
          // Replace arguments carry both the new and the replaced sample but no index.
          args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, sample, old);
        }
      }

      CollectionChanged?.Invoke(this, args);
    }

    public void Remove(T sample)
    {
      T old;
      lock (_syncRoot)
      {
        var index = _samples.FindIndex(p => p.HasMatchingKeys(sample));
        if (index < 0)
        {
          // A sample with unknown keys is ignored and raises no event.
          return;
        }

        // The event reports the sample that was held, not the argument, since the two may differ
        // in fields other than the keys.
        old = _samples[index];
        _samples.RemoveAt(index);
      }

      CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, old));
    }

    public IEnumerator<T> GetEnumerator()
    {
      lock (_syncRoot)
      {
        // Copies under the lock, so enumerating is not affected by later changes.
        return _samples.ToList().GetEnumerator();
      }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
