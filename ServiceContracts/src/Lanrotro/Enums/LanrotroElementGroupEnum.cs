/*
 * Lists element groups by discipline. None comes first, so it is the zero value and the default of
 * an unset field. The pattern-dance groups are split by whether a key point applies.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum LanrotroElementGroupEnum
    {
        None,

        SoloPatternDanceWithoutKeyPoint,
        SoloPatternDanceWithKeyPoint,
        PatternDanceWithoutKeyPoint,
        PatternDanceWithKeyPoint,
        SoloFreeDance,
        FreeDance,

        Pairs,
        
        SoloRhythmDance,
        RhythmDance,

        Singles,

        SynchronizedSkatingFreeSkating,
        SynchronizedSkatingShortProgram

    }
}
