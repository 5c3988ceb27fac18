using System.ComponentModel;

namespace ServiceContracts.Events.Segments
{
    /// <summary>
    /// Kind of program skated in a segment; pattern dance is split by whether key points are used.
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

        Compulsory,

        EKC,

        OriginalDance,

        Relay,

        Competition,

        Result,
    }
}
