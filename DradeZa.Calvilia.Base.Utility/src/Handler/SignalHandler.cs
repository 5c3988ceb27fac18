using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Threading;

namespace DradeZa.Calvilia.Base.Utility.Handler
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal sealed class SignalHandler
    {
        internal void PulseAll()
        {
            lock (_lock)
                Monitor.PulseAll(_lock);
        }

        internal void Pulse()
        {
            lock (_lock)
                Monitor.Pulse(_lock);
        }

        internal void Wait()
        {
            Wait(-1);
        }

        internal bool Wait(int timeoutMilliseconds)
        {
            lock (_lock)
            {
                return Monitor.Wait(_lock, timeoutMilliseconds);
            }
        }

        private readonly object _lock = new object();
    }
}
