// Stands in for the Appccelerate.StateMachine package (not served): a passive state machine.
// Events fired before Start, or while a transition runs, are queued and handled in order by the
// thread that is already handling events; a transition that no guard allows is ignored.
using System;
using System.Collections.Generic;
using System.Linq;
using Appccelerate.StateMachine.Extensions;
using Appccelerate.StateMachine.Machine;
using Appccelerate.StateMachine.Machine.Events;
using Appccelerate.StateMachine.Syntax;

namespace Appccelerate.StateMachine
{
    public class PassiveStateMachine<TState, TEvent> : IStateMachine<TState, TEvent>, IStateMachineInformation<TState, TEvent>
        where TState : IComparable
        where TEvent : IComparable
    {
        private readonly Dictionary<TState, StateDefinition> _states = new Dictionary<TState, StateDefinition>();
        private readonly Queue<KeyValuePair<TEvent, object>> _queue = new Queue<KeyValuePair<TEvent, object>>();
        private readonly List<IExtension<TState, TEvent>> _extensions = new List<IExtension<TState, TEvent>>();
        private readonly object _processLock = new object();
        private TState _currentState;
        private bool _initialized;
        private bool _entered;
        private bool _processing;

        public event EventHandler<TransitionEventArgs<TState, TEvent>> TransitionBegin;

        public event EventHandler<TransitionCompletedEventArgs<TState, TEvent>> TransitionCompleted;

        public event EventHandler<TransitionExceptionEventArgs<TState, TEvent>> TransitionExceptionThrown;

        public bool IsRunning { get; private set; }

        public TState CurrentStateId => _currentState;

        public IEntryActionSyntax<TState, TEvent> In(TState state)
        {
            return new StateSyntax(GetState(state));
        }

        public void Initialize(TState initialState)
        {
            if (_initialized)
            {
                throw new InvalidOperationException("The state machine is already initialized.");
            }

            _currentState = initialState;
            _initialized = true;
        }

        public void Fire(TEvent eventId)
        {
            Fire(eventId, null);
        }

        public void Fire(TEvent eventId, object eventArgument)
        {
            lock (_queue)
            {
                _queue.Enqueue(new KeyValuePair<TEvent, object>(eventId, eventArgument));
            }

            Execute();
        }

        public void Start()
        {
            if (!_initialized)
            {
                throw new InvalidOperationException("The state machine is not initialized.");
            }

            IsRunning = true;
            Execute();
        }

        public void Stop()
        {
            IsRunning = false;
        }

        public void AddExtension(IExtension<TState, TEvent> extension)
        {
            _extensions.Add(extension);
        }

        private StateDefinition GetState(TState state)
        {
            lock (_states)
            {
                if (!_states.TryGetValue(state, out var definition))
                {
                    definition = new StateDefinition(state);
                    _states.Add(state, definition);
                }

                return definition;
            }
        }

        private void Execute()
        {
            lock (_processLock)
            {
                // A Fire from inside a transition only queues; the running loop picks it up.
                if (_processing || !IsRunning)
                {
                    return;
                }

                _processing = true;
            }

            try
            {
                if (!_entered)
                {
                    _entered = true;
                    RunActions(GetState(_currentState).EntryActions, null, _currentState, default);
                }

                while (IsRunning)
                {
                    KeyValuePair<TEvent, object> next;
                    lock (_queue)
                    {
                        if (_queue.Count == 0)
                        {
                            break;
                        }

                        next = _queue.Dequeue();
                    }

                    Handle(next.Key, next.Value);
                }
            }
            finally
            {
                lock (_processLock)
                {
                    _processing = false;
                }
            }

            // An event queued by another thread between the last check and the release is handled now.
            bool pending;
            lock (_queue)
            {
                pending = _queue.Count > 0;
            }

            if (pending && IsRunning)
            {
                Execute();
            }
        }

        private void Handle(TEvent eventId, object eventArgument)
        {
            var source = _currentState;
            var sourceDefinition = GetState(source);
            var transition = sourceDefinition.Transitions
                .Where(candidate => candidate.EventId.CompareTo(eventId) == 0)
                .FirstOrDefault(candidate => candidate.Guard == null || candidate.Guard(eventArgument));
            // In this stub, an event that no transition accepts is dropped silently, whereas the
            // library also raises TransitionDeclined for it.
            if (transition == null)
            {
                return;
            }

            TransitionBegin?.Invoke(this, new TransitionEventArgs<TState, TEvent>(source, eventId, eventArgument));
            try
            {
                if (transition.HasTarget)
                {
                    // A transition with a target leaves and enters, also when the target is the source.
                    sourceDefinition.ExitActions.ForEach(action => action(eventArgument));
                    transition.Actions.ForEach(action => action(eventArgument));
                    _currentState = transition.Target;
                    var newDefinition = GetState(_currentState);
                    // SwitchedState is the only extension hook this stub calls, whereas the
                    // library also reports starting, stopping and firing events to extensions.
                    _extensions.ForEach(extension => extension.SwitchedState(this, sourceDefinition, newDefinition));
                    GetState(_currentState).EntryActions.ForEach(action => action(eventArgument));
                }
                else
                {
                    transition.Actions.ForEach(action => action(eventArgument));
                }
            }
            catch (Exception exception)
            {
                TransitionExceptionThrown?.Invoke(this, new TransitionExceptionEventArgs<TState, TEvent>(source, eventId, eventArgument, exception));
                return;
            }

            TransitionCompleted?.Invoke(this, new TransitionCompletedEventArgs<TState, TEvent>(_currentState, source, eventId, eventArgument));
        }

        private void RunActions(List<Action<object>> actions, object eventArgument, TState state, TEvent eventId)
        {
            try
            {
                actions.ForEach(action => action(eventArgument));
            }
            catch (Exception exception)
            {
                TransitionExceptionThrown?.Invoke(this, new TransitionExceptionEventArgs<TState, TEvent>(state, eventId, eventArgument, exception));
            }
        }

        private static Action<object> Wrap<T>(Action<T> action)
        {
            // In this stub, an argument of another type reaches the action as default(T), where
            // the library throws an ArgumentException.
            return argument => action(argument is T typed ? typed : default);
        }

        private class StateDefinition : IState<TState, TEvent>
        {
            public StateDefinition(TState id)
            {
                Id = id;
            }

            public TState Id { get; }

            public List<Action<object>> EntryActions { get; } = new List<Action<object>>();

            public List<Action<object>> ExitActions { get; } = new List<Action<object>>();

            public List<TransitionDefinition> Transitions { get; } = new List<TransitionDefinition>();
        }

        private class TransitionDefinition
        {
            public TEvent EventId { get; set; }

            public Func<object, bool> Guard { get; set; }

            public bool HasTarget { get; set; }

            public TState Target { get; set; }

            public List<Action<object>> Actions { get; } = new List<Action<object>>();
        }

        private class StateSyntax : IEntryActionSyntax<TState, TEvent>, IEventActionSyntax<TState, TEvent>
        {
            private readonly StateDefinition _state;
            private TransitionDefinition _transition;

            public StateSyntax(StateDefinition state)
            {
                _state = state;
            }

            public IEntryActionSyntax<TState, TEvent> ExecuteOnEntry(Action action)
            {
                _state.EntryActions.Add(_ => action());
                return this;
            }

            public IEntryActionSyntax<TState, TEvent> ExecuteOnEntry<T>(Action<T> action)
            {
                _state.EntryActions.Add(Wrap(action));
                return this;
            }

            public IEntryActionSyntax<TState, TEvent> ExecuteOnExit(Action action)
            {
                _state.ExitActions.Add(_ => action());
                return this;
            }

            public IEntryActionSyntax<TState, TEvent> ExecuteOnExit<T>(Action<T> action)
            {
                _state.ExitActions.Add(Wrap(action));
                return this;
            }

            public IEventActionSyntax<TState, TEvent> On(TEvent eventId)
            {
                _transition = new TransitionDefinition { EventId = eventId };
                _state.Transitions.Add(_transition);
                return this;
            }

            public IEventActionSyntax<TState, TEvent> If(Func<bool> guard)
            {
                return AddGuard(_ => guard());
            }

            public IEventActionSyntax<TState, TEvent> If<T>(Func<T, bool> guard)
            {
                // Likewise, a guard here sees default(T) for an argument of another type, where
                // the library throws.
                return AddGuard(argument => guard(argument is T typed ? typed : default));
            }

            public IEventActionSyntax<TState, TEvent> Goto(TState target)
            {
                _transition.HasTarget = true;
                _transition.Target = target;
                return this;
            }

            public IEventActionSyntax<TState, TEvent> Execute(Action action)
            {
                _transition.Actions.Add(_ => action());
                return this;
            }

            public IEventActionSyntax<TState, TEvent> Execute<T>(Action<T> action)
            {
                _transition.Actions.Add(Wrap(action));
                return this;
            }

            private IEventActionSyntax<TState, TEvent> AddGuard(Func<object, bool> guard)
            {
                if (_transition.Guard != null || _transition.HasTarget || _transition.Actions.Count > 0)
                {
                    On(_transition.EventId);
                }

                _transition.Guard = guard;
                return this;
            }
        }
    }
}
