/*
 * Declares an internal contract for asserting the application's heartbeat asynchronously.
 */
using System.Threading.Tasks;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.ClientLib.Monitoring
{
    internal interface IHeartbeat
    {
        /// <summary>
        /// Callers await the returned task to observe completion or failure.
        /// </summary>
        Task AssertApplicationHeartbeatAsync();
    }
}
