/*
 * Contract for a TCP client that sends one string message.
 */
namespace MelbeVex.Osis.Connection
{
    public interface IOsisTcpClient
    {
        void Send(string message);
    }
}
