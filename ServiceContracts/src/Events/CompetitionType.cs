/*
 * Defines the competition types, each carrying a display text through the System.ComponentModel
 * Description attribute; members after None are numbered implicitly in declaration order, so
 * inserting or reordering members shifts every later number.
 */
using System.ComponentModel;

namespace ServiceContracts.Events
{
    /// <summary>
    /// None is 0 so an unset value reads as no type; the others count up from it, so new types go
    /// at the end.
    /// </summary>
    public enum CompetitionType
    {
        [Description("None")]
        None = 0,

        /// <summary>
        /// Implicitly 1; each following member without an explicit value is one more than the one
        /// before it.
        /// </summary>
        [Description("Olympic Winter Games")]
        OlympicWinterGames,

        [Description("World Championships")]
        WorldChampionships,

        [Description("European Championships")]
        EuropeanChampionships,

        [Description("Four Continents Championships")]
        FourContinentsChampionships,

        [Description("World Junior Championships")]
        WorldJuniorChampionships,

        [Description("ISU Grand Prix Series")]
        IsuGrandPrixSeries,

        [Description("ISU Junior Grand Prix Series")]
        IsuJuniorGrandPrixSeries,

        [Description("ISU World Team Trophy")]
        IsuWorldTeamTrophy,

        [Description("International Competition")]
        InternationalCompetition,

        [Description("Non ISU International Competition")]
        NonIsuInternationalCompetition,

        [Description("National Championship")]
        NationalChampionship,

        [Description("Sub National Championship")]
        SubNationalChampionship,

        [Description("National Competition")]
        NationalCompetition,

        [Description("Local Competition")]
        LocalCompetition,

        [Description("Winter Universiade")]
        WinterUniversiade,

        [Description("European Youth Olympic")]
        EuropeanYouthOlympicGames,

        [Description("Youth Olympic Winter Games")]
        YouthOlympicWinterGames,

        /// <summary>
        /// Age has no Description attribute and takes the implicit value 18, since
        /// YouthOlympicWinterGames is 17.
        /// </summary>
        Age,

        /// <summary>
        /// Set explicitly to 25, so 19 through 24 stay unused and a member added after this one
        /// would get 26.
        /// </summary>
        IceDance = 25,
    }
}
