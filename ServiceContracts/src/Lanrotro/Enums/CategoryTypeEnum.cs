/*
 * Lists category disciplines; Unknown is 0, so an unset field reads as Unknown.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum CategoryTypeEnum
    {
        Unknown,
        Women,
        Men,
        Pairs,
        IceDance,
        SynchronizedSkating,
        SoloIceDance,
        UsfsSingles,
        UsfsCouples,
        UsfsTeams
    }
}
