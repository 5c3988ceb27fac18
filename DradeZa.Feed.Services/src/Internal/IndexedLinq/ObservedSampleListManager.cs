/*
 * Feeds an ObservedSampleList from two observables. Received samples of type T are added or
 * replace the held sample with the same keys, and removed samples of type T are taken out. Samples
 * of other types and null arguments are ignored. Either observable may be null, and then that kind
 * of change is not followed.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Services.Internal.IndexedLinq
{
  /// <summary>
  /// Keeps an observed sample list in step with the received and removed samples of its type,
  /// until disposed.
  /// </summary>
  internal class ObservedSampleListManager<T> : IObservedSampleListManager<T>, IDisposable
    where T : IDataTransportType
  {
    private readonly IDisposable _receivedSubscription;
    private readonly IDisposable _removedSubscription;

    public ObservedSampleListManager(
      IObservable<DataTransportReceivedEventArgs> receivedObservable,
      IObservable<DataTransportReceivedEventArgs> removedObservable,
      ObservedSampleList<T> observedSampleList)
    {
      ObservedSampleList = observedSampleList;
      // The subscriptions are made in the constructor, so updates can reach the list as soon as
      // the manager exists.
      _receivedSubscription = receivedObservable?.Subscribe(args =>
      {
        if (args?.DataSample is T sample)
        {
          observedSampleList.AddOrUpdate(sample);
        }
      });
      _removedSubscription = removedObservable?.Subscribe(args =>
      {
        if (args?.DataSample is T sample)
        {
          observedSampleList.Remove(sample);
        }
      });
    }

    public IObservedSampleList<T> ObservedSampleList { get; }

    /// <summary>
    /// Ends both subscriptions; the list keeps whatever it holds at that moment.
    /// </summary>
    public void Dispose()
    {
      _receivedSubscription?.Dispose();
      _removedSubscription?.Dispose();
    }
  }
}
