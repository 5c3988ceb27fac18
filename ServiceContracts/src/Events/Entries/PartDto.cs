/*
 * Tells which part of the event an entry skates in, with None for entries not grouped.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Entries
{
    public enum PartDto
    {
        [Description("Not grouped")]
        None,

        [Description("Skating Later Part")]
        SkaterLaterPart,

        [Description("Skating Earlier Part")]
        SkatingEarlierPart,
    }
}
