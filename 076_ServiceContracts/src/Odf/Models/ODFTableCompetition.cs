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
    }
}
