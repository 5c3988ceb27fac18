/*
 * Event data holding a participant's previous and new state, both set only inside the class.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal class MatchingParticipantChangedEventArgs : EventArgs
    {
        public ParticipantState PreviousState { get; private set; }
        public ParticipantState NewState { get; private set; }
    }
}
