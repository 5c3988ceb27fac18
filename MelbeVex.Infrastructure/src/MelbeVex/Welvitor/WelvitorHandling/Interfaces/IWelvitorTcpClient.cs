/*
 * Contract for a TCP client that sends one string message.
 */
namespace MelbeVex.Welvitor.WelvitorHandling.Interfaces
{
    public interface IWelvitorTcpClient
    {
        void Send(string message);
    }
}
