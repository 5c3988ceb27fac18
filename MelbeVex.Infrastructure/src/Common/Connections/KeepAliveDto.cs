/*
 * Settings for one keep-alive: the link, the timer interval in milliseconds, the texts sent and
 * expected, and how many unanswered sends are allowed.
 */
namespace MelbeVex.Infrastructure.Common.Connections;

public class KeepAliveDto
{
    public string ConnectionId { get; set; }
    public double Interval { get; set; }
    public string ReceivingMessage { get; set; }
    public int ReTry { get; set; }
    public string SendingMessage { get; set; }
    public ITcpClientHandler TcpClientHandler { get; set; }
}
