namespace DradeZa.Feed.Services.Internal.RscCode
{
    /// <summary>
    /// Sections of an RSC code in layout order; Full stands for the whole code and must stay
    /// last, because depths and parts are taken by comparing levels.
    /// </summary>
    public enum RscLevel
    {
        Discipline,
        Gender,
        Event,
        HighestClass,
        ClassCount,
        CombinationCounter,
        Age,
        EventModifier,
        Phase,
        Unit,
        Subunit,
        Ss,
        Full
    }
}
