/*
 * Connection state: lost, disconnected, connected or waiting; Lost is the default value 0.
 */
namespace ServiceContracts.Hovtp.Models
{
    public enum ConnectionState
    {
        Lost,

        Disconnected,

        Connected,

        Waiting,
    }
}
