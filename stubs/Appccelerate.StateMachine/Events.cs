// Stands in for the Appccelerate.StateMachine package (not served): the arguments of the
// transition notifications.
using System;

namespace Appccelerate.StateMachine.Machine.Events
{
    public class TransitionEventArgs<TState, TEvent> : EventArgs
    {
        /// <summary>
        /// In this stub the constructor takes the state, event and argument directly; in
        /// Appccelerate these arguments are built from the transition context and read their values
        /// from it.
        /// </summary>
        public TransitionEventArgs(TState stateId, TEvent eventId, object eventArgument)
        {
            StateId = stateId;
            EventId = eventId;
            EventArgument = eventArgument;
        }

        public TState StateId { get; }

        public TEvent EventId { get; }

        public object EventArgument { get; }
    }

    public class TransitionCompletedEventArgs<TState, TEvent> : TransitionEventArgs<TState, TEvent>
    {
        public TransitionCompletedEventArgs(TState newStateId, TState stateId, TEvent eventId, object eventArgument)
            : base(stateId, eventId, eventArgument)
        {
            NewStateId = newStateId;
        }

        public TState NewStateId { get; }
    }

    public class TransitionExceptionEventArgs<TState, TEvent> : TransitionEventArgs<TState, TEvent>
    {
        public TransitionExceptionEventArgs(TState stateId, TEvent eventId, object eventArgument, Exception exception)
            : base(stateId, eventId, eventArgument)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }
}
