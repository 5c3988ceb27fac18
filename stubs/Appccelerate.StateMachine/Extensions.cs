// Stands in for the Appccelerate.StateMachine package (not served): extensions that a state
// machine keeps; the callers only register them and listen to the transition events.
namespace Appccelerate.StateMachine.Extensions
{
    public interface IExtension<TState, TEvent>
    {
    }

    public abstract class ExtensionBase<TState, TEvent> : IExtension<TState, TEvent>
    {
    }
}
