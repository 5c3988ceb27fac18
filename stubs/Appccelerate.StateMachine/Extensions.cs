// Stands in for the Appccelerate.StateMachine package (not served): extensions that a state
// machine keeps; the callers only register them and listen to the transition events.
using Appccelerate.StateMachine.Machine;

namespace Appccelerate.StateMachine.Extensions
{
    public interface IExtension<TState, TEvent>
    {
        void SwitchedState(IStateMachineInformation<TState, TEvent> stateMachine, IState<TState, TEvent> oldState, IState<TState, TEvent> newState);
    }

    public abstract class ExtensionBase<TState, TEvent> : IExtension<TState, TEvent>
    {
        public virtual void SwitchedState(IStateMachineInformation<TState, TEvent> stateMachine, IState<TState, TEvent> oldState, IState<TState, TEvent> newState)
        {
        }
    }
}
