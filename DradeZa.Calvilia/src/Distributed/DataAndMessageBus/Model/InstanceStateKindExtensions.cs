/*
 * Checks on a DDS instance state: IsAlive is true only for InstanceState.Alive, and IsNotAlive is
 * its negation, so every other state counts as not alive.
 */
using Omg.Dds.Subscription;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal static class InstanceStateKindExtensions
    {
        public static bool IsAlive(this InstanceState instanceState) { return instanceState == InstanceState.Alive; }
        public static bool IsNotAlive(this InstanceState instanceState) { return !instanceState.IsAlive(); }
    }
}
