/*
 * A Castle IStartable client contract, so the container can start and stop it, with two string
 * send methods, Send and SendOnlyMis.
 */
using Castle.Core;

namespace MelbeVex.Infrastructure.Common.Connections;

public interface IOdfTcpClient : IStartable
{
    void Send(string message);
    void SendOnlyMis(string message);
}
