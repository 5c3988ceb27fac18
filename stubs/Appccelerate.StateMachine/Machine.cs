// Stands in for the Appccelerate.StateMachine package (not served): what a state machine tells
// its extensions about itself and its states.
namespace Appccelerate.StateMachine.Machine
{
    public interface IState<TState, TEvent>
    {
        TState Id { get; }
    }

    public interface IStateMachineInformation<TState, TEvent>
    {
        TState CurrentStateId { get; }
    }
}
