/*
 * Carries one received health message: sender, update kind, timestamp text, cycle duration in
 * milliseconds and local reception time.
 */
using System;

namespace DradeZa.Feed.Services.Internal.HealthState
{
  internal class HealthStateUpdate
  {
    #region Properties

    internal string ParticipantId { get; set; }
    internal HealthStateUpdateKind Kind { get; set; }
    internal string TimeStamp { get; set; }
    internal int CycleDuration { get; set; }
    internal DateTime Reception { set; get; }
    #endregion
  }
}
