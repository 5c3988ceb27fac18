/*
 * Marks whether an entry is still active or has been withdrawn or disqualified, with withdrawal
 * split into qualification and final; every member carries Description text.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Entries
{
    public enum EntryStatusDto
    {
        [Description("Active")]
        Active,

        [Description("Entry Withdrawn")]
        EntryWithdrawn,

        [Description("Disqualified")]
        Disqualified,

        [Description("Disqualified For Unsportsmanlike Behaviour")]
        DisqualifiedForUnsportsmanlike,

        [Description("Withdrawn Qualification")]
        WithdrawnQualification,

        [Description("Withdrawn Final")]
        WithdrawnFinal,
    }
}
