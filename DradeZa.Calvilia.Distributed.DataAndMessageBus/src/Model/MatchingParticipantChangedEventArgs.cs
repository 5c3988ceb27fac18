/*
 * Carries a participant state change as two read-only references, the state before and the state
 * after, both set once by the constructor.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using Interface;

    internal class MatchingParticipantChangedEventArgs : System.EventArgs
    {
        public ParticipantState PreviousState { get; }
        public ParticipantState NewState { get; }

        public MatchingParticipantChangedEventArgs(ParticipantState previousState, ParticipantState newState)
        {
            PreviousState = previousState;
            NewState = newState;
        }
    }
}
