/*
 * Classifies a participant relative to the home client, where UNKNOWN means it is not registered.
 */
namespace DradeZa.Feed.Services.External
{
    internal enum PeerType
    {
        UNDEFINED,
        UNKNOWN,
        COMPATIBLE,
        INCOMPATIBLE
    }
}
