/*
 * Transport outcomes whose nonzero values are the distinct bits 1, 2 and 4, with Undefined zero.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Model
{
    internal enum TransportStatus
    {
        Undefined = 0,
        Success = 1,
        MessageTooLarge = 1 << 1,
        InternalServerError = 1 << 2
    }
}
