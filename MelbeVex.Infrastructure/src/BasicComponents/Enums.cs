/*
 * Enumerations for classifying elements, music and qualification outcomes. ElementGroup is a flag
 * set: its single-discipline members are distinct powers of two, so they can be combined with
 * bitwise OR and tested with HasFlag. The All members are sums of those bits. The Description
 * attributes hold display text that System.ComponentModel readers can retrieve. MusicGroup,
 * QualificationMark and ManuallyQualificationMark are plain, non-flag enums.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.BasicComponents
{
    [Flags]
    public enum ElementGroup
    {
        [Description("None")] None = 0,
        [Description("Singles")] Singles = 1,
        [Description("Pairs")] Pairs = 2,
        [Description("Ice Dance - Pattern Dance With Keypoint")] PatternDanceWithKeyPoint = 4,
        [Description("Ice Dance - Pattern Dance Without Keypoint")] PatternDanceWithoutKeyPoint = 8,
        [Description("Ice Dance - Rhythm Dance")] RhythmDance = 16,
        [Description("Ice Dance - Free Dance")] FreeDance = 32,
        [Description("Synchronized Skating - Short Program")] SynchronizedSkatingShortProgram = 64,
        [Description("Synchronized Skating - Free Skating")] SynchronizedSkatingFreeSkating = 128,

        [Description("Solo Ice Dance - Pattern Dance With Keypoint")] SoloPatternDanceWithKeyPoint = 256,
        [Description("Solo Ice Dance - Pattern Dance Without Keypoint")] SoloPatternDanceWithoutKeyPoint = 512,
        [Description("Solo Ice Dance - Rhythm Dance")] SoloRhythmDance = 1024,
        [Description("Solo Ice Dance - Free Dance")] SoloFreeDance = 2048,

        /// <summary>
        /// Addition gives the same result as bitwise OR here only because each operand is a
        /// distinct power of two. For example, 1 + 2 = 3.
        /// </summary>
        [Description("All Singles and Pairs")] AllSinglesPairs = Singles + Pairs,
        /// <summary>
        /// 4 + 8 + 16 + 32 = 60. This covers couple ice dance only; the solo members are not
        /// included.
        /// </summary>
        [Description("All Ice Dance")] AllIceDance = PatternDanceWithKeyPoint + PatternDanceWithoutKeyPoint + RhythmDance + FreeDance,
        [Description("All Solo Ice Dance")] AllSoloIceDance = SoloPatternDanceWithKeyPoint + SoloPatternDanceWithoutKeyPoint + SoloRhythmDance + SoloFreeDance,
        [Description("All Synchronized Skating")] AllSynchronizedSkating = SynchronizedSkatingShortProgram + SynchronizedSkatingFreeSkating,
    /// <summary>
    /// Values from 4096 upward continue the powers of two, so they never share a bit with earlier
    /// members or the All composites. None of them has a Description.
    /// </summary>
    Combination = 4096,
    DanceShort = 8192,
    IceDanceChlTw = 16384,
    IceDanceOD = 32768,
    IceDancePD = 65536,
    PairFree = 131072,
    PairLong = 262144,
    PairRhythm = 524288,
    PairShort = 1048576,
    Senior = 2097152,
    SoloIceDance_CH = 4194304,
    SoloIceDance_OD = 8388608,
    SoloIceDance_PD = 16777216,
    SyncSkatingCircles = 33554432,
    SyncSkatingLines = 67108864,
    }

    public enum ManuallyQualificationMark
    {
        /// <summary>
        /// Auto is the first member, so it is the default value 0 of any field of this type.
        /// </summary>
        Auto,
        NotQualified,
        Qualified,
    }

    public enum MusicGroup
    {
        /// <summary>
        /// These values run sequentially and the type has no [Flags], so members are not meant to
        /// be combined.
        /// </summary>
        [Description("None")] None = 0,
        [Description("Singles")] Singles = 1,
        [Description("Pairs")] Pairs = 2,
        [Description("Ice Dance")] IceDance = 3,
        [Description("Solo Ice Dance")] SoloIceDance = 4,
        [Description("Synchronized Skating")] SynchronizedSkating = 5

    }

    public enum QualificationMark
    {
        /// <summary>
        /// NotQualified is value 0, so it is the default of an uninitialized QualificationMark, not
        /// None.
        /// </summary>
        NotQualified,
        Qualified,
        NotApplicable,
        None,
    }
}
