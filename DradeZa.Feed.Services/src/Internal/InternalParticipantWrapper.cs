/*
 * Wraps a bus participant for one transport type T: it keeps the publish and delete callback
 * registrations, caches the latest sample per instance handle, and passes each received or deleted
 * sample on to callbacks and events. Subscribe hands two handlers to the subclass's
 * InternalSubscribe. On an update, the handler builds a SampleCache, stores it unless QoS is
 * RealTime, invokes the registered publish callbacks and raises TsfSampleUpdated; a delete removes
 * the cache entry and notifies the delete callbacks and TsfSampleDeleted. The callback lists are
 * guarded by _syncRoot and read through snapshot copies, while RefireReceive replays the
 * concurrent sample cache to callbacks.
 */
using EnsureThat;
using Renlarex.Dds.Core;
using Renlarex.Dds.Subscription;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.CallbackWrappers;
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Feed.Services.Internal.CallbackWrappers;
using DradeZa.Feed.Services.Internal.SampleInfoReader;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Result = DradeZa.Feed.Infrastructure.Interfaces.IResult;

namespace DradeZa.Feed.Services.Internal
{
  /// <summary>
  /// Abstract wrapper to handle an participant and the callbacks
  /// </summary>
  internal abstract partial class
    InternalParticipantWrapper<T> : IInternalParticipantWrapper<T> where T : IDataTransportType
  {
    /// <summary>
    /// Lock object guarding both callback lists; every add, remove and snapshot of
    /// _publishCallbacks or _deleteCallbacks takes it.
    /// </summary>
    private readonly object _syncRoot;
    private readonly IList<IReceiveCallbackWrapper> _publishCallbacks;
    private readonly IList<IReceiveCallbackWrapper> _deleteCallbacks;
    private readonly ILoggingApplicationHandler _loggingApplicationHandler;
    private readonly Subject<T> _updateSubject = new();
    private readonly Subject<T> _deleteSubject = new();
    /// <summary>
    /// One Rx subject per instance handle, created lazily by HandleTimeBaseFilterIfApplied, so each
    /// instance is sampled on its own timer.
    /// </summary>
    private ConcurrentDictionary<InstanceHandle, Subject<DataInstanceUpdatedEventArgs<T>>> _timeBaseFilteringSubjects;

    /// <summary>
    /// Latest SampleCache per instance handle, replaced on each update and removed on delete; it is
    /// the source that TakeSamples and both refire paths replay. It stays empty for RealTime
    /// topics.
    /// </summary>
    private readonly
      ConcurrentDictionary<string, SampleCache<T>>
      _sampleInfos;

    /// <summary>
    /// Gets the topic name.
    /// </summary>
    public string TopicName { get; set; }

    /// <summary>
    /// Gets the topic group name.
    /// </summary>
    public string TopicGroupName { get; set; }

    /// <summary>
    /// RealTime disables sample caching, makes refire fail and makes GetInstances return empty
    /// lists; ApplyTimeBaseFilter keeps a time filter only for this profile.
    /// </summary>
    public QosProfile QoS { get; set; }

    /// <summary>
    /// Gets the type of the topic.
    /// </summary>
    public Type TransportType { get; set; }
    public Type TransportTypeReadOnly { get; set; }

    /// <summary>
    /// Disposed by Dispose(true); when null, both GetInstances variants return an empty list
    /// without calling the subclass.
    /// </summary>
    public IBusParticipant Participant { get; set; }
    public Func<ITransportTypeFilter<T>, T> GetInstanceFunc { get; set; }
    public int InstanceCount => GetParticipantInstanceCount();

    /// <summary>
    /// Applys time base filtering for regarding callbacks in milliseconds. 
    /// <para>If time base filtering runs out, the last received instance will be delivered as result of the callback.</para>
    /// </summary>
    public int? TimeBaseFiltering { get; set; }

    /// <summary>
    /// Indicates whether topic instances should only be returned as a set,
    /// if all instances are available at the same time.
    /// </summary>
    public bool SupportsCoherentSet { get; set; }

    /// <summary>
    /// Gets the participant instance count.
    /// </summary>
    protected abstract int GetParticipantInstanceCount();

    public abstract event EventHandler<DataInstanceUpdatedEventArgs<T>> SampleUpdated;
    public abstract event EventHandler<DataInstanceDeletedEventArgs<T>> SampleDeleted;
    /// <summary>
    /// Used by the general subscribe methods to decide whether a sample is the application's own
    /// when ignoreOwnMessage is set.
    /// </summary>
    public abstract bool IsMyMessage(ISampleInfoReader sampleInfoReader);

    /// <summary>
    /// Initializes a new instance of the <see cref="T:DradeZa.Feed.Services.Internal.InternalParticipantWrapper`1" /> class
    /// </summary>
    /// <param name="loggingApplicationHandler">Handler for logging</param>
    /// <exception cref="System.ArgumentNullException">loggingApplicationHandler is null.</exception>
    private InternalParticipantWrapper()
    {
      // The private constructor only creates the collections; the protected constructor chains to
      // it so they exist before ApplyTimeBaseFilter runs.
      _syncRoot = new object();
      _publishCallbacks = new List<IReceiveCallbackWrapper>();
      _deleteCallbacks = new List<IReceiveCallbackWrapper>();
      _timeBaseFilteringSubjects = new ConcurrentDictionary<InstanceHandle, Subject<DataInstanceUpdatedEventArgs<T>>>();
      _sampleInfos = new ConcurrentDictionary<string, SampleCache<T>>();
    }

    protected InternalParticipantWrapper(ILoggingApplicationHandler loggingApplicationHandler) : this()
    {
      // Ensure throws ArgumentNullException here, so a wrapper never exists without a logger.
      Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();
      _loggingApplicationHandler = loggingApplicationHandler;
      // At this point TimeBaseFiltering has only its default value, so the check reads whatever
      // the property holds during construction.
      ApplyTimeBaseFilter();
    }

    /// <summary>
    /// Handle <see cref="TimeBaseFiltering"/> or no filtering.
    /// </summary>
    /// <param name="receiveArgs">Original received data to relayed or skipped.</param>
    /// <param name="dataReceiveHandler">Relayed original received data.</param>
    protected void HandleTimeBaseFilterIfApplied(DataInstanceUpdatedEventArgs<T> receiveArgs,
      Action<DataInstanceUpdatedEventArgs<T>> dataReceiveHandler)
    {
      // Without a filter interval, every sample goes straight to the handler with no per-instance
      // subject created.
      if (!TimeBaseFiltering.HasValue)
      {
        // no time base filtering necessary, inform direct
        dataReceiveHandler(receiveArgs);
        return;
      }

      // get out instance handle related subject for time base filtering
      var instanceHandle = receiveArgs.instanceHandle;
      // On the first sample for a handle, a subject is created whose Rx Sample output feeds the
      // handler once per interval with the newest value seen in that interval. The first sample is
      // also delivered directly, so nothing waits for the first tick.
      if (!_timeBaseFilteringSubjects.TryGetValue(instanceHandle, out var timeBaseFilteringSubject))
      {
        // there is no filtering for the instance handle yet --> create it and inform direct
        timeBaseFilteringSubject = new();
        timeBaseFilteringSubject
          .Sample(TimeSpan.FromMilliseconds(TimeBaseFiltering.Value))
          .Subscribe(dataReceiveHandler);
        // The subject is stored only after its subscription is set up, so later samples for this
        // handle go through the sampled path.
        _timeBaseFilteringSubjects.TryAdd(instanceHandle, timeBaseFilteringSubject);
        // The direct call does not skip the OnNext below, so the first sample also enters the
        // subject. With a 500 ms interval and no newer sample, Sample emits it again at the tick.
        dataReceiveHandler(receiveArgs);
      }

      // put data to regarding subject, so there will be filtering too
      timeBaseFilteringSubject.OnNext(receiveArgs);
    }

    /// <summary>
    /// Gets the publish callbacks.
    /// </summary>
    /// <returns>List of IReceiveCallbackWrapper</returns>
    internal IList<IReceiveCallbackWrapper> GetPublishCallbacks()
    {
      // Returns a copy made under the lock, so callers can iterate while other threads add or
      // remove callbacks without invalidating the enumeration.
      lock (_syncRoot)
      {
        return _publishCallbacks.ToList();
      }
    }

    /// <summary>
    /// Gets the delete callbacks.
    /// </summary>
    /// <returns>List of IReceiveCallbackWrapper</returns>
    internal IList<IReceiveCallbackWrapper> GetDeleteCallbacks()
    {
      lock (_syncRoot)
      {
        return _deleteCallbacks.ToList();
      }
    }

    /// <summary>
    /// Refires all publish callbacks for each instance.
    /// </summary>
    /// <param name="publishCallbackDelegate">The publish callback delegate to call. If null all callbacks will refired.</param>
    /// <returns>Result</returns>
    Result IInternalParticipantWrapper.RefireReceive(ReceiveDelegate publishCallbackDelegate)
    {
      return RefireReceiveDelegate(publishCallbackDelegate);
    }

    /// <summary>
    /// Replays every cached sample to the publish callbacks, or to just the one wrapper registered
    /// for the given delegate. All failures come back as an ErrorResult rather than an exception.
    /// </summary>
    private IResult RefireReceiveDelegate(ReceiveDelegate publishCallbackDelegate)
    {
      try
      {
        // RealTime topics keep no cache, so refire is refused. The warning is logged and the
        // exception is turned into an ErrorResult by the catch below.
        if (QoS == QosProfile.RealTime)
        {
          _loggingApplicationHandler.Warn(
            $"Application tries to access instances of an \"RealTime\" topic \"{typeof(T).FullName}.");
          throw new NotSupportedException("Refire data receive is not possible for continous data topics.");
        }

        IList<IReceiveCallbackWrapper> publishCallbacks;
        if (publishCallbackDelegate != null)
        {
          // Only general wrappers take part in this match; a delegate registered on the delete
          // list or as a generic Action<T> is not found and yields an error result.
          var calbackReceiver = GetPublishCallbacks()
            .FirstOrDefault(x => x is IGeneralReceiveCallbackWrapper y &&
                                 y.GeneralCallbackDelegate == publishCallbackDelegate);
          if (calbackReceiver == null)
          {
            return new ErrorResult("The given delegate is not registered.");
          }

          publishCallbacks = new List<IReceiveCallbackWrapper> { calbackReceiver };
        }
        else
        {
          publishCallbacks = GetPublishCallbacks();
        }


        // Snapshot of the cache; samples arriving during the replay are not included.
        var takeSamples = TakeSamples();

        var takeSampleResults = new List<IResult>();
        // Samples form the outer loop. For example, 2 cached samples and 3 callbacks give 6
        // invocations: all three callbacks for the first sample, then all three for the second.
        foreach (var takeSample in takeSamples)
        foreach (var publishCallback in publishCallbacks)
        {
          takeSampleResults.Add(publishCallback.Invoke(takeSample.GetSampleClone(), takeSample.SampleInfoReader,
            ReportRefireCallbackError));
        }

        // With an empty cache or no callbacks, the list is empty and the aggregate is a success.
        var aggregatiedResult = GetAggregatiedResult(takeSampleResults.ToArray());
        return aggregatiedResult;
      }

      catch (Exception ex)
      {
        return new ErrorResult(ex.Message);
      }
    }

    /// <summary>
    /// These three reporters are passed to the wrappers' Invoke as error sinks; they differ only in
    /// the logged text, naming update, remove or refire together with T and the topic.
    /// </summary>
    private void ReportUpdateCallBackError(Exception exception)
    {
      _loggingApplicationHandler.Error(exception,
        $"Error while call subscription for an new or updated instance of type \"{typeof(T)}\" from topic \"{TopicName}\".");
    }

    private void ReportRemoveCallBackError(Exception exception)
    {
      _loggingApplicationHandler.Error(exception,
        $"Error while call subscription for a removed instance of type \"{typeof(T)}\" from topic \"{TopicName}\".");
    }

    private void ReportRefireCallbackError(Exception exception)
    {
      _loggingApplicationHandler.Error(exception,
        $"Error while call subscription for an refire action instance of type \"{typeof(T)}\" from topic \"{TopicName}\".");
    }

    public IEnumerable<ISampleCache<T>> TakeSamples()
    {
      // Copies the values into a list so the result does not change while the dictionary is
      // updated concurrently.
      return _sampleInfos.Select(x => x.Value).ToList();
    }

    /// <summary>
    /// Non-generic variant for callers that only know IDataTransportType. OfType also drops null
    /// entries from the subclass's list.
    /// </summary>
    IList<IDataTransportType> IInternalParticipantWrapper.GetInstances()
    {
      if (QoS == QosProfile.RealTime)
      {
        _loggingApplicationHandler.Warn(
          $"Application tries to access instances of an \"RealTime\" topic \"{typeof(T).FullName}.");
        return new List<IDataTransportType>();
      }

      if (Participant == null)
      {
        return new List<IDataTransportType>();
      }

      return GetParticipantInstances().OfType<IDataTransportType>().ToList();
    }

    /// <summary>
    /// Gets the participant instances.
    /// </summary>
    protected abstract IList<T> GetParticipantInstances();

    /// <summary>
    /// Handles the data instance received.
    /// </summary>
    /// <param name="sampleCache">The <see cref="SampleCache{T}" />.</param>
    private void HandleDataInstanceReceived(SampleCache<T> sampleCache)
    {
      // Iterates a snapshot, so a callback that subscribes or unsubscribes during dispatch does
      // not disturb this loop.
      var publishCallbacks = GetPublishCallbacks();
      foreach (var publishCallback in publishCallbacks)
        publishCallback.Invoke(sampleCache.GetSampleClone(), sampleCache.SampleInfoReader,
          ReportUpdateCallBackError);
    }

    private void HandleDataInstanceUpdatedApiCalls(SampleCache<T> sampleCache)
    {
      HandleDataInstanceReceived(sampleCache);
    }

    private void HandleDataInstanceReceivedGeneralEvent(T sample, ISampleInfoReader sampleInfoReader)
    {
      // Raised only if a handler is attached, and only after the typed publish callbacks have run.
      TsfSampleUpdated?.Invoke(
        this,
        new DataTransportReceivedEventArgs(sample, sampleInfoReader, typeof(T), TopicName));
    }

    /// <summary>
    /// Update path invoked by the subclass through the handler passed in Subscribe.
    /// </summary>
    private void HandleDataInstanceUpdatedCalls(DataInstanceUpdatedEventArgs<T> dataInstanceUpdatedEventArgs)
    {
      var sampleCache = new SampleCache<T>(dataInstanceUpdatedEventArgs.DataSample,
        new SampleInfoReader.SampleInfoReader<T>(dataInstanceUpdatedEventArgs));

      // The cache is updated before callbacks run, so a callback that refires or calls TakeSamples
      // during its call already sees this sample.
      HandleDataInstanceUpdatedInternalCalls(sampleCache);
      HandleDataInstanceUpdatedApiCalls(sampleCache);
      // The event gets its own GetSampleClone result, separate from those handed to the callbacks.
      HandleDataInstanceReceivedGeneralEvent(sampleCache.GetSampleClone(), sampleCache.SampleInfoReader);
    }

    private void HandleDataInstanceUpdatedInternalCalls(SampleCache<T> sampleCache)
    {
      // Leaving the cache untouched for RealTime keeps it from growing with continuous data, which
      // is also why refire and GetInstances reject this profile.
      if (QoS == QosProfile.RealTime)
      {
        // we can not buffer continuous data because this would result in a memory leak
        return;
      }

      // Both factories return the new cache, so the newest sample always replaces any earlier one
      // for the same instance handle.
      _sampleInfos.AddOrUpdate(sampleCache.SampleInfoReader.GetSampleInfo().InstanceHandle, x => sampleCache,
        (key, oldValue) => sampleCache);
    }

    IResult<ReceiveDelegate> IInternalParticipantWrapper.SubscribePublishCallBack(ReceiveDelegate publishCallbackDelegate,
      bool ignoreOwnMessage,
      bool parallel)
    {
      // The duplicate check and the new wrapper both go to _publishCallbacks. The skip predicate
      // is true only when ignoreOwnMessage is set and IsMyMessage reports the sample as the
      // application's own; IsMyMessage is not called when ignoreOwnMessage is false.
      return AddToCallbackList<IReceiveCallbackWrapper, IGeneralReceiveCallbackWrapper, ReceiveDelegate>(parallel,
        _publishCallbacks, p => p.GeneralCallbackDelegate == publishCallbackDelegate,
        del => new GeneralReceiveCallbackWrapper(del, parallel, sample => ignoreOwnMessage && IsMyMessage(sample)),
        publishCallbackDelegate);
    }

    IResult<ReceiveDelegate> IInternalParticipantWrapper.UnsubscribePublishCallBack(ReceiveDelegate publishCallbackDelegate)
    {
      // Matches only general wrappers whose delegate equals the given one; a missing match returns
      // an error result and logs a warning.
      return RemoveFromCallbackList<IReceiveCallbackWrapper, IGeneralReceiveCallbackWrapper,
        ReceiveDelegate>(_publishCallbacks,
        p => p.GeneralCallbackDelegate == publishCallbackDelegate, publishCallbackDelegate);
    }

    IResult<Action<T>> IInternalParticipantWrapper<T>.SubscribePublishCallBack(Action<T> publishCallbackDelegate, bool parallel)
    {
      // Generic Action<T> registrations get a predicate that is always false, so they have no
      // own-message option.
      return AddToCallbackList<IReceiveCallbackWrapper, IGenericReceiveCallbackWrapper<T>, Action<T>>(parallel,
        _publishCallbacks, p => p.GenericCallbackDelegate == publishCallbackDelegate,
        del => new GenericReceiveCallbackWrapper<T>(del, parallel, x => false), publishCallbackDelegate);
    }

    IResult<Action<T>> IInternalParticipantWrapper<T>.UnsubscribePublishCallBack(Action<T> publishCallbackDelegate)
    {
      return RemoveFromCallbackList<IReceiveCallbackWrapper, IGenericReceiveCallbackWrapper<T>,
        Action<T>>(_publishCallbacks,
        p => p.GenericCallbackDelegate == publishCallbackDelegate, publishCallbackDelegate);
    }


    public event EventHandler<DataTransportReceivedEventArgs> TsfSampleUpdated;


    public IObservable<T> UpdateObservable => _updateSubject;

    /// <summary>
    /// Handles the data instance removed.
    /// </summary>
    /// <param name="sampleCache">The <see cref="SampleCache{T}" />.</param>
    private void HandleDataInstanceRemoved(SampleCache<T> sampleCache)
    {
      // Same snapshot-and-dispatch pattern as the update path, but over the delete list with the
      // remove error reporter.
      var deleteCallbacks = GetDeleteCallbacks();
      foreach (var deleteCallback in deleteCallbacks)
        deleteCallback.Invoke(sampleCache.GetSampleClone(),
          sampleCache.SampleInfoReader, ReportRemoveCallBackError);
    }

    private void HandleDataInstanceRemovedApiCalls(SampleCache<T> sampleCache)
    {
      HandleDataInstanceRemoved(sampleCache);
    }

    private void HandleDataInstanceRemovedGeneralEvent(T sample, ISampleInfoReader sampleInfoReader)
    {
      TsfSampleDeleted?.Invoke(this,
        new DataTransportReceivedEventArgs(sample, sampleInfoReader, typeof(T), TopicName));
    }

    private void HandleDataInstanceRemovedInternalCalls(SampleCache<T> sampleCache)
    {
      // The cache entry is removed before the delete callbacks run; removing a handle that was
      // never cached does nothing.
      _sampleInfos.TryRemove(sampleCache.SampleInfoReader.GetSampleInfo().InstanceHandle, out var _);
    }


    /// <summary>
    /// Delete path invoked by the subclass through the handler passed in Subscribe; it mirrors
    /// HandleDataInstanceUpdatedCalls.
    /// </summary>
    private void HandleDataInstanceRemovedCalls(DataInstanceDeletedEventArgs<T> dataInstanceDeletedEventArgs)
    {
      var sampleCache = new SampleCache<T>(dataInstanceDeletedEventArgs.DataSample,
        new SampleInfoReader.SampleInfoReader<T>(dataInstanceDeletedEventArgs));

      HandleDataInstanceRemovedInternalCalls(sampleCache);
      HandleDataInstanceRemovedApiCalls(sampleCache);
      HandleDataInstanceRemovedGeneralEvent(sampleCache.GetSampleClone(), sampleCache.SampleInfoReader);
    }

    IResult<ReceiveDelegate> IInternalParticipantWrapper.SubscribeRemoveCallBack(ReceiveDelegate removeCallbackDelegate,
      bool ignoreOwnMessage,
      bool parallel)
    {
      // Same registration rules as the publish version, but the wrapper is added to
      // _deleteCallbacks.
      return AddToCallbackList<IReceiveCallbackWrapper, IGeneralReceiveCallbackWrapper, ReceiveDelegate>(parallel,
        _deleteCallbacks, p => p.GeneralCallbackDelegate == removeCallbackDelegate,
        del => new GeneralReceiveCallbackWrapper(del, parallel, sample => ignoreOwnMessage && IsMyMessage(sample)),
        removeCallbackDelegate);
    }

    IResult<ReceiveDelegate> IInternalParticipantWrapper.UnsubscribeRemoveCallBack(ReceiveDelegate removeCallbackDelegate)
    {
      return RemoveFromCallbackList<IReceiveCallbackWrapper, IGeneralReceiveCallbackWrapper,
        ReceiveDelegate>(_deleteCallbacks,
        p => p.GeneralCallbackDelegate == removeCallbackDelegate, removeCallbackDelegate);
    }

    IResult<Action<T>> IInternalParticipantWrapper<T>.SubscribeRemoveCallBack(Action<T> removeCallbackDelegate, bool parallel)
    {
      // Generic delete registration; like its publish counterpart, its predicate is always false.
      return AddToCallbackList<IReceiveCallbackWrapper, IGenericReceiveCallbackWrapper<T>, Action<T>>(parallel,
        _deleteCallbacks, p => p.GenericCallbackDelegate == removeCallbackDelegate,
        del => new GenericReceiveCallbackWrapper<T>(del, parallel, x => false), removeCallbackDelegate);
    }

    IResult<Action<T>> IInternalParticipantWrapper<T>.UnsubscribeRemoveCallBack(Action<T> removeCallbackDelegate)
    {
      return RemoveFromCallbackList<IReceiveCallbackWrapper, IGenericReceiveCallbackWrapper<T>,
        Action<T>>(_deleteCallbacks,
        p => p.GenericCallbackDelegate == removeCallbackDelegate, removeCallbackDelegate);
    }

    public IObservable<T> RemoveObservable => _deleteSubject;
    public event EventHandler<DataTransportReceivedEventArgs> TsfSampleDeleted;

    void IInternalParticipantWrapper<T>.Subscribe()
    {
      // The subclass receives these two handlers and decides when to call them; before this call,
      // nothing reaches the callbacks or events.
      InternalSubscribe(HandleDataInstanceUpdatedCalls, HandleDataInstanceRemovedCalls);
    }

    /// <summary>
    /// Applies the time base filter.
    /// </summary>
    private void ApplyTimeBaseFilter()
    {
      // Clears TimeBaseFiltering and logs an error when it is set on a topic that is not RealTime,
      // so only RealTime topics keep a filter.
      if (!TimeBaseFiltering.HasValue)
      {
        return;
      }

      if (QoS != QosProfile.RealTime)
      {
        // no real time data type: application should not create such an kind of data source
        _loggingApplicationHandler.Error(
          $"Time base filtering of {TimeBaseFiltering.Value} is configured for topic {TopicName} but the topic is not RealTime so it´s ignored.");
        TimeBaseFiltering = null;
        return;
      }
    }

    /// <summary>
    /// Returns the first error's message together with every collected result. For example,
    /// [success, error "a", error "b"] gives an ErrorResult holding all three with message "a"; no
    /// errors give a SuccessResult.
    /// </summary>
    private IResult GetAggregatiedResult(params IResult[] results)
    {
      var firstError = results.FirstOrDefault(x => x.IsError);
      if (firstError != null)
      {
        return new ErrorResult<IEnumerable<IResult>>(results, firstError.Message);
      }

      return new SuccessResult();
    }

    /// <summary>
    /// Refires all publish callbacks for each instance.
    /// </summary>
    /// <param name="publishCallbackDelegate">The publish callback delegate to call. If null all callbacks will refired.</param>
    /// <returns>Result</returns>
    IResult IInternalParticipantWrapper<T>.RefireReceive(Action<T> publishCallbackDelegate)
    {
      return RefireGeneric(publishCallbackDelegate);
    }

    /// <summary>
    /// Generic counterpart of RefireReceiveDelegate that matches generic Action&lt;T&gt; wrappers
    /// and returns ErrorResult&lt;T&gt; when the delegate is not registered.
    /// </summary>
    private IResult RefireGeneric(Action<T> publishCallbackDelegate)
    {
      try
      {
        if (QoS == QosProfile.RealTime)
        {
          _loggingApplicationHandler.Warn(
            $"Application tries to access instances of an \"RealTime\" topic \"{typeof(T).FullName}.");
          throw new NotSupportedException("Refire data receive is not possible for continous data topics.");
        }

        IList<IReceiveCallbackWrapper> publishCallbacks;
        if (publishCallbackDelegate != null)
        {
          // Only generic wrappers are searched here, so a delegate registered through the
          // ReceiveDelegate overloads is reported as not registered.
          var calbackReceiver = GetPublishCallbacks()
            .FirstOrDefault(x => x is IGenericReceiveCallbackWrapper<T> y &&
                                 y.GenericCallbackDelegate == publishCallbackDelegate);
          if (calbackReceiver == null)
          {
            return new ErrorResult<T>("The given delegate is not registered.");
          }

          publishCallbacks = new List<IReceiveCallbackWrapper> { calbackReceiver };
        }
        else
        {
          publishCallbacks = GetPublishCallbacks();
        }


        var takeSamples = TakeSamples();

        var takeSampleResults = new List<IResult>();
        foreach (var takeSample in takeSamples)
        foreach (var publishCallback in publishCallbacks)
        {
          takeSampleResults.Add(publishCallback.Invoke(takeSample.GetSampleClone(), takeSample.SampleInfoReader,
            ReportRefireCallbackError));
        }

        var aggregatiedResult = GetAggregatiedResult(takeSampleResults.ToArray());
        return aggregatiedResult;
      }

      catch (Exception ex)
      {
        return new ErrorResult(ex.Message);
      }
    }

    /// <summary>
    /// Gets all instances
    /// </summary>
    /// <returns>IEnumerable of T</returns>
    IList<T> IInternalParticipantWrapper<T>.GetInstances()
    {
      // Same guards as the non-generic GetInstances: RealTime logs a warning and returns an empty
      // list, a missing participant returns an empty list, and otherwise the subclass's list is
      // returned as is.
      if (QoS == QosProfile.RealTime)
      {
        _loggingApplicationHandler.Warn(
          $"Application tries to access instances of an \"RealTime\" topic \"{typeof(T).FullName}.");
        return new List<T>();
      }

      if (Participant == null)
      {
        IList<T> samples = new List<T>();
        return samples;
      }

      return GetParticipantInstances();
    }

    public void Dispose()
    {
      Dispose(true);
    }

    /// <summary>
    /// Reinitialize the instance to delete all buffered instances and to set state
    /// back to see all entries after restart reading the take buffer.
    /// </summary>
    public virtual void Reinitialize()
    {
      // clear all remembered instances to make sure process 
      // gets new instances after call Take method because
      // sample handles are still the same
      _sampleInfos.Clear();
    }

    /// <summary>
    /// Deletes the instances which aren't handled from subscriber.
    /// </summary>
    /// <param name="force">True to force deletion, otherwise False.</param>
    /// <returns>True on success; otherwise false</returns>
    public virtual bool DeleteInstances(bool force)
    {
      // Base behaviour reports that nothing was deleted; subclasses override it to act on force.
      return false;
    }

    /// <summary>
    /// Subscribes the specified data receive handler.
    /// </summary>
    /// <param name="dataReceiveHandler">The data receive handler.</param>
    protected abstract void InternalSubscribe(Action<DataInstanceUpdatedEventArgs<T>> dataReceiveHandler,
      Action<DataInstanceDeletedEventArgs<T>> dataRemoveHandler);

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing">
    /// True to release both managed and unmanaged resources; False to release only unmanaged
    /// resources.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Only the participant is released here; the subjects and the cache are not touched.
        Participant?.Dispose();
      }
    }

    private IResult<TDelegate> RemoveFromCallbackList<TCallback, TCallbackSubType, TDelegate>(
      IList<TCallback> callbacks, Func<TCallbackSubType, bool> selector, TDelegate del)
      where TCallbackSubType : TCallback where TCallback : IReceiveCallbackWrapper
    {
      lock (_syncRoot)
      {
        // The selector runs only over entries of the requested wrapper subtype, so general and
        // generic registrations of the same list never match each other.
        var callbackToRemove = callbacks.OfType<TCallbackSubType>().SingleOrDefault(selector);
        if (callbackToRemove != null)
        {
          // Removal happens under the lock that AddToCallbackList and the snapshot methods also
          // use.
          callbacks.Remove(callbackToRemove);
        }
        else
        {
          _loggingApplicationHandler.Warn(
            $"Application tries to unregister an callback for \"{typeof(TCallback).FullName}\" that was not registered.");
          return new ErrorResult<TDelegate>("Delegate was not registered.");
        }
      }

      return new SuccessResult<TDelegate>(del);
    }

    /// <summary>
    /// Registers a new wrapper unless an equal registration already exists; the constructor
    /// delegate builds the wrapper only after the duplicate check passes.
    /// </summary>
    private IResult<TDelegate> AddToCallbackList<TCallback, TCallbackSubType, TDelegate>(bool isParallel,
      IList<TCallback> callbacks,
      Func<TCallbackSubType, bool> selector, Func<TDelegate, TCallbackSubType> constructor, TDelegate del)
      where TCallbackSubType : TCallback where TCallback : IReceiveCallbackWrapper
    {
      lock (_syncRoot)
      {
        // Duplicates are checked only among wrappers with the same IsParallel flag, so one
        // delegate can be registered once as parallel and once as sequential.
        if (callbacks.Where(c => c.IsParallel == isParallel).OfType<TCallbackSubType>().Any(selector))
        {
          _loggingApplicationHandler.Warn(
            $"Application tries to register an callback for \"{typeof(TCallbackSubType).FullName}\" that is already registered.");
          return new ErrorResult<TDelegate>("Delegate already registered.");
        }

        callbacks.Add(constructor(del));
      }

      // The success result carries the delegate back to the caller and is built after the lock is
      // released.
      return new SuccessResult<TDelegate>(del);
    }
  }
}
