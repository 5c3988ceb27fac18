/*
 * Gives read access to the data instances held by participant wrappers, grouped by transport type
 * for one topic group. Initialize fetches that type-to-wrappers map from the transport channel
 * manager, and it must run before any lookup, which otherwise fails its Initialized check. Every
 * lookup goes through GetParticipantWrapper, which picks the wrapper list for a type and keeps
 * only wrappers of the requested interface. The public methods then flatten those wrappers'
 * instances, pick the first filter match, or wrap instances as sample carriers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.External;

internal class ParticipantDataHandler : IInternalDataHandler {
  private readonly ITransportChannelManager                                _transportChannelManager;
  private          IDictionary<Type, IList<IInternalParticipantWrapper>> _hostedTopics;

  public ParticipantDataHandler (ITransportChannelManager transportChannelManager) {
    Ensure.That (transportChannelManager).IsNotNull ();

    _transportChannelManager = transportChannelManager;
  }

  public void Initialize (string topicGroupName) {
    Ensure.That (topicGroupName).IsNotNull ();

    // The map is replaced, not merged, on each call, and an empty group name passes the null
    // check.
    _hostedTopics = _transportChannelManager.GetTransportChannels (topicGroupName);

    Initialized = true;
  }


  /// <summary>
  /// Returns null rather than an empty sequence when the type has no entry, so callers must check.
  /// Wrappers in the list that do not implement TWrapper are dropped silently by OfType.
  /// </summary>
  private IEnumerable<TWrapper> GetParticipantWrapper<TWrapper> (Type transportType) {
    Ensure.That (Initialized).Is (true);
    if (_hostedTopics.ContainsKey (transportType)) {
      return _hostedTopics[transportType].OfType<TWrapper> ();
    }

    return null;
  }

  public bool Initialized { get; private set; }

  public IEnumerable<T> GetInstances<T> () where T : IDataTransportType {
    Ensure.That (Initialized).Is (true);

    var participantWrapper =
      GetParticipantWrapper<IInternalParticipantWrapper<T>> (typeof (T));

    if (participantWrapper == null) {
      return new List<T> ();
    }

    // The result is lazy: wrapper instances are read when the caller enumerates, not at this call.
    return participantWrapper.SelectMany (x =>
                                            x.GetInstances ());
  }

  public T GetInstance<T> (ITransportTypeFilter<T> filter) where T : IDataTransportType {
    Ensure.That (Initialized).Is (true);

    var participantWrapper =
      GetParticipantWrapper<IInternalParticipantWrapper<T>> (typeof (T));

    if (participantWrapper == null) {
      return default;
    }

    // Wrappers are asked in list order, and FirstOrDefault stops at the first non-null answer, so
    // later wrappers are not queried. If two wrappers match, the earlier one wins.
    var participantTyped =
      participantWrapper.Select (x =>
                                   x.GetInstance (filter)).FirstOrDefault (x =>
                                                                             x != null);

    if (participantTyped == null) {
      return default;
    }

    return participantTyped;
  }

  public IEnumerable<IDataTransportType> GetInstances (Type transportType) {
    Ensure.That (Initialized).Is (true);
    // Initialized is checked before the argument, so a null type on an uninitialized handler
    // reports the initialization failure.
    Ensure.That (transportType).IsNotNull ();

    var participantWrapper =
      GetParticipantWrapper<IInternalParticipantWrapper> (transportType);

    return participantWrapper?.SelectMany (x =>
                                             x.GetInstances ()) ?? Enumerable.Empty<IDataTransportType> ();
  }

  /// <summary>
  /// The wrappers hold instances only, so each carrier has no SampleInfo.
  /// </summary>
  public IEnumerable<TsfSample<T>> GetSampleCarrier<T> () where T : IDataTransportType {
    // GetInstances is not an iterator, so its Initialized check runs at this call, while the
    // wrapping into carriers happens only on enumeration.
    return GetInstances<T> ().Select (x =>
                                        new TsfSample<T> { Sample = x });
  }

  public IEnumerable<TsfSample> GetSampleCarrier (Type transportType) {
    return GetInstances (transportType).Select (x =>
                                                  new TsfSample { Sample = x });
  }
}
