/*
 * Result stages a segment can report; StartList is the zero value, so an unset field reads as
 * StartList.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum SegmentResultStatusEnum
    {
        StartList,
        Live,
        Intermediate,
        Unconfirmed,
        Unofficial,
        Official,
        Partial,
        Protested,
        Provisional
    }
}
