/*
 * NIC filter choices; UNDEFINED is 0, so an unset value is UNDEFINED.
 */
namespace DradeZa.Feed.Infrastructure.Models.NIC_Filter
{
    public enum NIC_FilterKind
    {
        UNDEFINED = 0,
        IP_V4,
        IP_V6,
        IP_V4_WAN
    }
}
