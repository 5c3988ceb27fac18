/*
 * Lists the states an accreditation can be in, each with a Description attribute giving its
 * display text.
 */
using System.ComponentModel;

namespace ServiceContracts.Athletes.Accreditation
{
    /// <summary>
    /// No values are assigned, so members are numbered from 0 in declared order and Active, at 0,
    /// is the default.
    /// </summary>
    public enum AccreditationStatusDto
    {
        [Description("Active")]
        Active,

        [Description("Canceled")]
        Canceled,

        [Description("Not Participating")]
        NotParticipating,

        [Description("Historical")]
        Historical,

        [Description("Entered")]
        Entered,

        [Description("Confirmed")]
        Confirmed,

        [Description("Long List")]
        LongList,

        [Description("Eligible for LAR")]
        EligibleForLar
    }
}
