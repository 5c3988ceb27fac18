/*
 * Contract for one TCP connection that has an id, a settable name, a connection type, start and
 * end message markers and a UTF-8 flag; Start and Stop run it, Send writes strings, and
 * MessageReceived delivers incoming messages.
 */
using MelbeVex.Infrastructure.Event;
using MelbeVex.Infrastructure.Event.Connections;

namespace MelbeVex.Infrastructure.Common.Connections;

public interface ITcpClientHandler
{
    event EventHandler<MessageReceivedEventArgs> MessageReceived;

    string ConnectionId { get; }
    ConnectionType ConnectionType { get; set; }
    string MessageEnd { get; set; }
    string MessageStart { get; set; }
    bool UseUtf8Encoding { get; set; }

    void Send(string message);

    void SetConnectionName(string name);

    void Start();

    void Stop();
}
