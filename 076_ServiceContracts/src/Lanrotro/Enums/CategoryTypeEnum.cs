namespace ServiceContracts.Lanrotro.Enums
{
    /// <summary>
    /// Unknown is the default value zero.
    /// </summary>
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
        UsfsTeams,
        // Category types the federation hub (041) maps to the stored category types.
        Single,
        Dance,
        Pair,
        Theater,
        Team,
        Artistic,
        Adaptive,
        Synchronized,
        School
    }
}
