// Stands in for the Appccelerate.StateMachine package (not served): the fluent syntax that
// defines states (entry/exit actions) and transitions (event, guard, target, actions).
using System;

namespace Appccelerate.StateMachine.Syntax
{
    public interface IEntryActionSyntax<TState, TEvent>
    {
        IEntryActionSyntax<TState, TEvent> ExecuteOnEntry(Action action);

        IEntryActionSyntax<TState, TEvent> ExecuteOnEntry<T>(Action<T> action);

        IEntryActionSyntax<TState, TEvent> ExecuteOnExit(Action action);

        IEntryActionSyntax<TState, TEvent> ExecuteOnExit<T>(Action<T> action);

        IEventActionSyntax<TState, TEvent> On(TEvent eventId);
    }

    public interface IEventActionSyntax<TState, TEvent>
    {
        /// <summary>Adds a guard; a second guard for the same event starts another alternative.</summary>
        IEventActionSyntax<TState, TEvent> If(Func<bool> guard);

        IEventActionSyntax<TState, TEvent> If<T>(Func<T, bool> guard);

        IEventActionSyntax<TState, TEvent> Goto(TState target);

        IEventActionSyntax<TState, TEvent> Execute(Action action);

        IEventActionSyntax<TState, TEvent> Execute<T>(Action<T> action);

        IEventActionSyntax<TState, TEvent> On(TEvent eventId);
    }
}
