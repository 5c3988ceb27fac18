namespace ServiceContracts.Lanrotro.Enums
{
    /// <summary>
    /// ShortProgram is the default value zero.
    /// </summary>
    public enum SegmentTypeEnum
    {
        ShortProgram,
        FreeSkating,
        PatternDanceWithKeyPoints,
        PatternDanceWithoutKeyPoints,
        Exhibition,
        // Segment types the federation hub (041) maps to the stored segment types.
        Single,
        OnlyFreeSegment,
        OnlyShortSegment,
        CombinedLesson,
    }
}
