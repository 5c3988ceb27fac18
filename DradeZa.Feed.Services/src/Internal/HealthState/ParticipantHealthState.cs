/*
 * Settable snapshot of one participant's health that also carries the health states of all
 * participants.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZa.Feed.Infrastructure.Interfaces.HealthState;

namespace DradeZa.Feed.Services.Internal.HealthState
{
  internal class ParticipantHealthState : IParticipantHealthState
  {
    #region C'tor

    internal ParticipantHealthState(IEnumerable<IParticipantHealthState> allHealthStates)
    {
      // Reads the sequence once into an array, so later changes to that sequence do not alter
      // HealthStatesAll; a null argument throws.
      HealthStatesAll = allHealthStates.ToArray();
    }

    #endregion

    #region Public Properties

    public string ParticipantId { get; set; }
    public string ClusterName { get; set; }
    public bool CurrentSource { get; set; }
    public string ParticipantName { get; set; }
    public ParticipantHealthStateKind HealthStateKind { get; set; }
    public string Timestamp { get; set; }
    public string[] ProvidedTopics { get; set; }
    public IParticipantHealthState[] HealthStatesAll { get; }

    #endregion

    public override string ToString()
    {
      // Null topics print as an empty list.
      return
        $"{ParticipantName} [{ParticipantId}] : {HealthStateKind} ({(ProvidedTopics == null ? "" : string.Join(",", ProvidedTopics))})";
    }
  }
}
