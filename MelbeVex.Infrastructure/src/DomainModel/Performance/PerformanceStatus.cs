/*
 * Performance states; the first seven carry short Description codes such as WD and DSQ, the rest
 * have none, and the values skip 2 and 9.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

public enum PerformanceStatus
{
    [Description("Active")]
    Active = 0,

    [Description("WD")]
    WithDrawn = 1,

    [Description("DSQ")]
    Disqualified = 3,

    [Description("DQB")]
    DisqualifiedForUnsportsmanlike = 4,

    [Description("NoPerf")]
    NoPerf = 5,

    [Description("Planned")]
    Planned = 6,

    [Description("Upcoming")]
    Upcoming = 7,

    CR = 8,
    NotSubmitted = 10,
    Official = 11,
    SegmentNotPerformed = 12,
    WR = 13,
}
