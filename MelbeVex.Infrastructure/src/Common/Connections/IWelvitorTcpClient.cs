/*
 * A Castle IStartable client contract, so the container can start and stop it, exposing one string
 * Send method.
 */
using Castle.Core;

namespace MelbeVex.Infrastructure.Common.Connections;

public interface IWelvitorTcpClient : IStartable
{
    void Send(string message);
}
