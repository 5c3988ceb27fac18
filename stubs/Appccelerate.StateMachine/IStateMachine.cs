// Stands in for the Appccelerate.StateMachine package (not served): the state machine interface
// that the RunSegment part builds its workflow on.
using System;
using Appccelerate.StateMachine.Extensions;
using Appccelerate.StateMachine.Machine.Events;
using Appccelerate.StateMachine.Syntax;

namespace Appccelerate.StateMachine
{
    public interface IStateMachine<TState, TEvent>
        where TState : IComparable
        where TEvent : IComparable
    {
        event EventHandler<TransitionEventArgs<TState, TEvent>> TransitionBegin;

        event EventHandler<TransitionCompletedEventArgs<TState, TEvent>> TransitionCompleted;

        event EventHandler<TransitionExceptionEventArgs<TState, TEvent>> TransitionExceptionThrown;

        bool IsRunning { get; }

        IEntryActionSyntax<TState, TEvent> In(TState state);

        void Initialize(TState initialState);

        void Fire(TEvent eventId);

        void Fire(TEvent eventId, object eventArgument);

        void Start();

        void Stop();

        void AddExtension(IExtension<TState, TEvent> extension);
    }
}
