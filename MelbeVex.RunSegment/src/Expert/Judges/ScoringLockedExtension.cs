/*
 * Tracks through state machine transitions whether scores are being shown; JudgesInputHub reads
 * this flag to refuse scoring writes.
 */
using MelbeVex.Infrastructure.Workflow;
using Appccelerate.StateMachine;
using Appccelerate.StateMachine.Extensions;
using Appccelerate.StateMachine.Machine.Events;

namespace MelbeVex.RunSegment.Expert.Judges {
    public class ScoringLockedExtension : ExtensionBase<States, Actions> {
        public virtual bool ScoringLocked { get; private set; }

        public ScoringLockedExtension(IStateMachine<States, Actions> stateMachine) {
            // The extension registers itself on the machine it is given, so creating one instance
            // attaches it.
            stateMachine.AddExtension(this);
            stateMachine.TransitionBegin += TransitionBegin;
        }

        private void TransitionBegin(object sender, TransitionEventArgs<States, Actions> eventArgs) {
            // These clock, pause, selection and reset events leave the flag unchanged.
            if (eventArgs.EventId == Actions.StartClocks ||
                eventArgs.EventId == Actions.Stop ||
                eventArgs.EventId == Actions.Pause ||
                eventArgs.EventId == Actions.SelectSkaterWithoutClock ||
                eventArgs.EventId == Actions.Reset) {
                return;
            }

            // Any other transition unlocks unless it is ShowScores.
            ScoringLocked = eventArgs.EventId == Actions.ShowScores;
        }
    }
}
