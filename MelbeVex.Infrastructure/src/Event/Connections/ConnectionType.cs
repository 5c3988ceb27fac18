/*
 * Kinds of connection a TCP client handler can be set to, with values 0 to 4.
 */
namespace MelbeVex.Infrastructure.Event.Connections;

public enum ConnectionType
{
    Expert = 0,
    Odf = 1,
    Welvitor = 2,
    Osis = 3,
    Backup = 4
}
