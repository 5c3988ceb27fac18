/*
 * Segment kinds; ShortProgram is 0 and thus the default.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum SegmentTypeEnum
    {
        ShortProgram,
        FreeSkating,
        PatternDanceWithKeyPoints,
        PatternDanceWithoutKeyPoints,
        Exhibition,
    }
}
