/*
 * Holds two flags saying whether failover and failback are switched automatically.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal class FailoverFailbackModeTransition
    {
        public bool AutomaticFailover { get; set; }
        public bool AutomaticFailback { get; set; }
    }
}
