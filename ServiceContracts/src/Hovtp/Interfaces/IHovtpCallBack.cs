/*
 * Callback that pushes the current connection state to a client and returns a Task.
 */
using ServiceContracts.Hovtp.Models;

namespace ServiceContracts.Hovtp.Interfaces
{
    public interface IHovtpCallBack
    {
        System.Threading.Tasks.Task UpdateConnectionsState(ConnectionStateDto connectionStateDto);
    }
}
