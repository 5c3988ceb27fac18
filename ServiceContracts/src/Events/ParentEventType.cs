/*
 * Kinds of parent event; Event is 0 and the default.
 */
namespace ServiceContracts.Events
{
    public enum ParentEventType
    {
        Event,
        TeamEvent,
        Competition
    }
}
