/*
 * Lists the legend marks a report can show as a bit-flag set, so several marks combine into one
 * value.
 */
using System;

namespace MelbeVex.Print.Reports.SectionHelper.Legend
{
    /// <summary>
    /// Flags only gives meaningful combinations because every member below has exactly one distinct
    /// bit set, so OR-ing members never loses information. The highest member uses bit 30, which
    /// leaves only bit 31 of the default int underlying type free.
    /// </summary>
    [Flags]
    public enum LegendType
    {
        /// <summary>
        /// Zero means no mark at all. A combination tested against None with &amp; is always zero.
        /// </summary>
        None = 0,
        Disqualified = 1,
        DisqualifiedForUnsportsmanlike = 2,
        Qualified = 4,
        WithDrawn = 8,
        InvalidElement = 16,
        WrongEdge = 32,
        UnderRotatedJump = 64,
        DownGradedJump = 128,
        CreditForHighlightDistribution = 256,
        EqualSign = 512,
        NotClearEdge = 1024,
        Repetition = 2048,
        InterruptionOfMoreThan4Beats = 4096,
        InterruptionOfLessThan4Beats = 8192,
        LessThan75PercentOfPdeCompleted = 16384,
        LiftTooLong = 32768,
        Separation = 65536,
        InformationNotAvailable = 131072,
        ExtraElement = 262144,
        FallPerElementMinusOne = 524288,
        FallPerElementMinusTwo = 1048576,
        FallPerElementMinusThree = 2097152,
        DeductionApplied = 4194304,
        JumpLandedOnTheQuarter = 8388608,
        JumpBonus = 16777216,
        LessThan50PercentOfPdeCompleted = 33554432,
        AtTheSameTime = 67108864,
        PositionEdgeTimingErrors = 134217728,
        DownGraded = 268435456,
        ChoreographicElementNotFulfillRequirements = 536870912,
        FallPerElementMinusX = 1073741824
    }
}
