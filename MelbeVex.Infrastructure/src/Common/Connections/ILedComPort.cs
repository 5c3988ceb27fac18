/*
 * Contract for a serial port that lists the available port names and sends text messages.
 */
namespace MelbeVex.Infrastructure.Common.Connections;

public interface ILedComPort
{
    IList<string> GetAvailablePortNames();

    void Send(string message);
}
