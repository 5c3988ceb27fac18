/*
 * Names the competition-wide ODF messages, numbered by declaration order up to DtSchedule at 10.
 */
namespace ServiceContracts.Odf.Models
{
    /// <summary>
    /// ODF messages produced for the whole competition.
    /// </summary>
    public enum OdfTableCompetition
    {
        Schedule,

        ScheduleUpdate,

        ParticUpdate,

        Partic,

        ParticTeam,

        ParticTeamUpdate,

        MedallistDiscipline,

        Codes,
        DtPartResult,
        DtOvWizard,
        DtSchedule,
        /// <summary>
        /// The explicit values leave 11 and 12 unused and fix 13 to 19.
        /// </summary>
        Category = 13,
        Competition = 14,
        CompetitionSegment = 15,
        CompetitionType = 16,
        Panel = 17,
        PcsCalculation = 18,
        RuleDetails = 19,
    }
}
