/*
 * Tracks one participant's health as a state object that moves one step forward with each received
 * update and times out when updates stop. Update moves the state kind from Down to Starting to
 * Healthy, or after a disconnect through Reconnecting to Healthy. It also sets TimeOut to the
 * reception time plus one and a half cycle durations. Feed updates also set SourceTimeOut, which
 * later meta-channel updates check when deciding whether to drop the current-source flag.
 * Disconnected clears that flag and both timeouts, then selects a disconnected state kind.
 */
#region Usings

using System;
using DradeZa.Feed.Infrastructure.Interfaces.HealthState;

#endregion

namespace DradeZa.Feed.Services.Internal.HealthState
{
  internal class HealthStateItem : IParticipantHealthState
  {
    #region Fields

    /// <summary>
    /// Multiplier on a cycle duration that gives how long to wait for the next update, so a 1000 ms
    /// cycle yields a 1500 ms wait.
    /// </summary>
    private const float WAIT_FACTOR = 1.5f;
    /// <summary>
    /// Cycle duration of the last feed update, kept so that meta-channel updates can be judged late
    /// against SourceTimeOut.
    /// </summary>
    private  int _sourceCycle;

    #endregion

    #region C'tor

    public HealthStateItem(string participantId, string participantName, string clusterName, string[] providedTopics)
    {
      ParticipantId = participantId;
      ParticipantName = participantName;
      ClusterName = clusterName;
      ProvidedTopics = providedTopics;
    }

    #endregion

    #region Overrides of Object

    public override string ToString()
    {
      return $"{ParticipantName} [{ParticipantId}] : {HealthStateKind} ({string.Join(",", ProvidedTopics)})";
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// Copies the identity, the same topics array reference, CurrentSource and HealthStateKind;
    /// Timestamp, both timeouts, the stored source cycle and HealthStatesAll start fresh in the
    /// copy.
    /// </summary>
    public HealthStateItem Clone()
    {
      return new HealthStateItem(ParticipantId, ParticipantName, ClusterName, ProvidedTopics)
      {
        CurrentSource = CurrentSource,
        HealthStateKind = HealthStateKind
      };
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Returns true when the state kind advanced or the current-source flag was dropped; a Healthy
    /// item stays Healthy and only refreshes its timestamps.
    /// </summary>
    internal bool Update(HealthStateUpdate update)
    {
      var retVal = false;
      switch (HealthStateKind)
      {
        case ParticipantHealthStateKind.Down:
          HealthStateKind = ParticipantHealthStateKind.Starting;
          retVal = true;
          break;
        case ParticipantHealthStateKind.Starting:
          HealthStateKind = ParticipantHealthStateKind.Healthy;
          retVal = true;
          break;
        case ParticipantHealthStateKind.DisconnectedDown:
          HealthStateKind = ParticipantHealthStateKind.Reconnecting;
          retVal = true;
          break;
        case ParticipantHealthStateKind.DisconnectedCrashed:
          HealthStateKind = ParticipantHealthStateKind.Reconnecting;
          retVal = true;
          break;
        case ParticipantHealthStateKind.Reconnecting:
          HealthStateKind = ParticipantHealthStateKind.Healthy;
          retVal = true;
          break;
      }
      Timestamp = update.TimeStamp;
      // Example: reception time T with CycleDuration 1000 gives a TimeOut of T plus 1500 ms.
      TimeOut = update.Reception.AddMilliseconds(update.CycleDuration*WAIT_FACTOR);
      if (update.Kind == HealthStateUpdateKind.FEED)
      {
        SourceTimeOut = TimeOut;
        _sourceCycle = update.CycleDuration;
      }
      else if (CurrentSource && update.Kind == HealthStateUpdateKind.META_CHANNEL)
      {
        // Without an earlier feed update there is nothing to compare against, so the flag stays.
        // Example: source cycle 1000 and SourceTimeOut at T+1500, with a meta update received at
        // T+3100, give a delay of 1600, which is above 1500, so the item stops being the current
        // source.
        if (SourceTimeOut.HasValue)
        {
          double delay = (update.Reception - SourceTimeOut.Value).TotalMilliseconds;
          if (delay > _sourceCycle*WAIT_FACTOR)
          {
            CurrentSourceChange(false);
            retVal = true;
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Expected selects DisconnectedDown, otherwise DisconnectedCrashed; from either, the next
    /// Update moves the item to Reconnecting.
    /// </summary>
    internal void Disconnected(bool expected)
    {
      CurrentSourceChange(false);
      TimeOut = null;
      SourceTimeOut = null;
      if (expected)
      {
        HealthStateKind = ParticipantHealthStateKind.DisconnectedDown;
      }
      else
      {
        HealthStateKind = ParticipantHealthStateKind.DisconnectedCrashed;
      }
    }
    #endregion

    #region Implementation of IParticipantHealthState

    public string ParticipantId { get; }
    public string ParticipantName { get; }
    public bool CurrentSource { get; private set; }

    /// <summary>
    /// Returns whether the flag actually changed value.
    /// </summary>
    internal bool CurrentSourceChange(bool currentSource)
    {
      var changed = currentSource != CurrentSource;
      CurrentSource = currentSource;
      return changed;
    }

    public string ClusterName { get; }
    public ParticipantHealthStateKind HealthStateKind { get; private set; } = ParticipantHealthStateKind.Down;
    public string Timestamp { get; private set; }
    public DateTime? SourceTimeOut { get; private set; }
    public DateTime? TimeOut { get; private set; }
    public string[] ProvidedTopics { get; }
    public IParticipantHealthState[] HealthStatesAll { get; set; } = Array.Empty<IParticipantHealthState>();

    #endregion
  }
}
