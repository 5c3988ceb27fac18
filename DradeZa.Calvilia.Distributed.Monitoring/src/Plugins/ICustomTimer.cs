/*
 * Lets an implementer expose a timer interval that can be both read and written.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Plugins
{
    [System.CLSCompliant(false)]
    public interface ICustomTimer
    {
        int TimerInterval { get; set; }
    }
}
