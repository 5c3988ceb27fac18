/*
 * Holds two flags: whether failover happens automatically and whether failback does.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal class FailoverFailbackModeTransition
    {
        public bool AutomaticFailover { get; set; }

        public bool AutomaticFailback { get; set; }
    }
}
