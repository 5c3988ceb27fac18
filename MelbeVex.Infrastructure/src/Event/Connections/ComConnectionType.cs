/*
 * Serial connection kinds; Led, value 0, is the only member, so every default value is Led.
 */
namespace MelbeVex.Infrastructure.Event.Connections;

public enum ComConnectionType
{
    Led = 0
}
