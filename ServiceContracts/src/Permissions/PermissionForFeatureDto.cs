/*
 * Lists the switchable features, numbered implicitly from 0 (ImportFromIsuCalc) to 32
 * (UsFederationSegmentResults). Any reordering or insertion changes the number of every member
 * that follows. Several labels do not match their member names, so searching the code for a label
 * text will not find its member.
 */
using System.ComponentModel;

namespace ServiceContracts.Permissions
{
    /// <summary>
    /// Features that can be switched on or off; each Description is the label shown for the
    /// feature.
    /// </summary>
    public enum PermissionForFeatureDto
    {
        [Description("Import from ISUcalcFS")]
        ImportFromIsuCalc,

        [Description("PDF Output")]
        PdfOutput,

        [Description("Text Output")]
        TextOutput,

        [Description("Television Control")]
        Television,

        [Description("HTML Scoreboard Control")]
        Scoreboard,

        [Description("Draw Settings")]
        Draw,

        [Description("OSIS")]
        Osis,

        [Description("Output Groups")]
        OutputGroups,

        [Description("Official Assessment")]
        Oac,

        [Description("Announcer")]
        Announcer,

        [Description("Timing Scoring Feed")]
        TimingScoringFeed,

        /// <summary>
        /// The label is shared as a prefix by the last member, UsFederationSegmentResults, so both
        /// are shown under the same name.
        /// </summary>
        [Description("LANROTRO")]
        UsFederation,

        [Description("Hot Backup")]
        HotBackup,

        /// <summary>
        /// The label and the member name differ entirely, so this member is found in code only by
        /// its name.
        /// </summary>
        [Description("Olympic Broadcast Service")]
        Welvitor,

        [Description("Expert Backup Connection")]
        ExpertBackup,

        [Description("Scoring Backup Connection")]
        ScoringBackup,

        [Description("Scoring Auto Tag")]
        ScoringAutoTag,

        [Description("HOVTP")]
        Hovtp,

        [Description("Manage Broadcasting")]
        ManageBroadcasting,

        [Description("View Hidden Settings")]
        ViewHideSetting,

        [Description("REST API")]
        RestApi,

        [Description("Competition Plan")]
        CompetitionPlanYou,

        [Description("Control Displays")]
        ControlDisplays,

        [Description("Local Clubs")]
        LocalClubs,

        /// <summary>
        /// The four MelbeVex members, 24 to 27, show only the Print part of their names in their
        /// labels.
        /// </summary>
        [Description("Print Entry")]
        MelbeVexPrintEntry,

        [Description("Print Evaluation")]
        MelbeVexPrintEvaluation,

        [Description("Print Extended")]
        MelbeVexPrintExtended,

        [Description("Print Group Customizing")]
        MelbeVexPrintGroupCustomizing,

        [Description("Official Results")]
        OfficialResults,

        [Description("Program Ranking Definition")]
        ProgramRankingDefinition,

        [Description("Test Implementation")]
        TestImplementation,

        [Description("Trial Results")]
        TrialResults,

        /// <summary>
        /// This is the last member at 32, so appending a new member after it leaves all existing
        /// values unchanged.
        /// </summary>
        [Description("LANROTRO Segment Results")]
        UsFederationSegmentResults,
    }
}
