/*
 * Tags which way a message travels; zero means no direction was set.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Model
{
    internal enum MessageDirection
    {
        Undefined = 0,
        ClientToServer,
        ServerToClient
    }
}
