/*
 * Trimmed-mean options by starting judge count, numbered 0 to 3, with None first as the default.
 */
using System.ComponentModel;

namespace ServiceContracts.Events
{
    public enum TrimmedMean
    {
        [Description("None")]
        None,

        [Description("Starts with 5 Judges")]
        StartsWith5Judges,

        [Description("Starts with 6 Judges")]
        StartsWith6Judges,

        [Description("Starts with 7 Judges")]
        StartsWith7Judges,
    }
}
