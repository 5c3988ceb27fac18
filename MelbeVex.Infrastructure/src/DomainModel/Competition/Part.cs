/*
 * Performance part with Description texts: None, then the later and the earlier skating part.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

public enum Part
{
    [Description("Not grouped")]
    None = 0,
    [Description("Skating Later Part")]
    SkaterLaterPart = 1,
    [Description("Skating Earlier Part")]
    SkatingEarlierPart = 2
}
