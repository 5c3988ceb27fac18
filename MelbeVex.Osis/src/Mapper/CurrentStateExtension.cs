/*
 * Tracks the state machine's current state by recording the target state's id each time the
 * machine reports a state switch.
 */
using Appccelerate.StateMachine;
using Appccelerate.StateMachine.Extensions;
using Appccelerate.StateMachine.Machine;
using MelbeVex.Infrastructure.Workflow;

namespace MelbeVex.Osis.Mapper
{
    public class CurrentStateExtension : ExtensionBase<States, Actions>
    {
        /// <summary>
        /// Holds the default States value until the first switch is reported.
        /// </summary>
        public States CurrentState { get; private set; }
        
        public override void SwitchedState(IStateMachineInformation<States, Actions> stateMachine, IState<States, Actions> oldState, IState<States, Actions> newState)
        {
            CurrentState = newState.Id;
        }
    }
}
