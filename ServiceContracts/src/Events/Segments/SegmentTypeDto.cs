using System.ComponentModel;

namespace ServiceContracts.Events.Segments
{
    /// <summary>
    /// Kind of program skated in a segment; pattern dance is split by whether key points are used.
    /// EKC and Relay are pinned to 5 and 7, so 4 and 6 are unused.
    /// </summary>
    public enum SegmentTypeDto
    {
        [Description("Short Program")]
        Short,

        [Description("Free Skating")]
        Free,

        [Description("Pattern Dance (With Key Points)")]
        PatternDanceWithKeyPoint,

        [Description("Pattern Dance (Without Key Points)")]
        PatternDanceWithoutKeyPoint,

        EKC = 5,

        Relay = 7,

        Competition,

        Result,
    }
}
