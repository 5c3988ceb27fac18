// Missing piece of the vendored DDS library: the class of a transport, as TransportInfo reports it.
namespace Renlarex.Dds.Core
{
    /// <summary>Class of a transport locator; the values are those of the native locator kinds.</summary>
    public enum TransportClassId
    {
        Invalid = -1,
        Reserved = 0,
        UdpV4 = 1,
        UdpV6 = 2,
        Shmem = 0x01000000,
        Intra = 0x7fffffff,
    }
}
