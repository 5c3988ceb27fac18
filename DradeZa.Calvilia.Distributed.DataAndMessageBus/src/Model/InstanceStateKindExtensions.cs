/*
 * Tests DDS instance-state flags: IsAlive checks the Alive bit, and IsNotAlive is true when either
 * not-alive bit, disposed or no-writers, is set.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using Omg.Dds.Subscription;

    internal static class InstanceStateKindExtensions
    {
        public static bool IsAlive(this InstanceState instanceState)
        {
            return (instanceState & InstanceState.Alive) != 0;
        }

        public static bool IsNotAlive(this InstanceState instanceState)
        {
            return (instanceState & (InstanceState.NotAliveDisposed | InstanceState.NotAliveNoWriters)) != 0;
        }
    }
}
