/*
 * Lists the draw groups an entry can be placed in, each with display text from its Description;
 * NotAvailable, Old and All carry none, so code that reads the attribute needs a fallback.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Entries
{
    public enum DrawGroupDto
    {
        [Description("Not grouped")]
        None,

        [Description("Last Group to Skate")]
        LaterGroup,

        [Description("Second Last Group to Skate")]
        SecondLaterGroup,

        [Description("Remaining Skaters")]
        LaterGroupRemaining,

        [Description("Skaters Ranked")]
        EarlierGroupRanked,

        [Description("Skaters Not Ranked")]
        EarlierGroupNotRanked,

        [Description("Draw Group")]
        DrawGroup,

        NotAvailable,

        Old,

        All,
    }
}
