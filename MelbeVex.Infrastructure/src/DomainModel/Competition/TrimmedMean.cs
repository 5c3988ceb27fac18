/*
 * Trimmed-mean setting from None up to the seven-judge case, values 0 to 3, with Description
 * display texts.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

public enum TrimmedMean
{
    [Description("None")]
    None = 0,
    [Description("Starts With 5 Judges")]
    StartsWith5Judges = 1,
    [Description("Start sWith 6 Judges")]
    StartsWith6Judges = 2,
    [Description("Start sWith 7 Judges")]
    StartsWith7Judges = 3
}
