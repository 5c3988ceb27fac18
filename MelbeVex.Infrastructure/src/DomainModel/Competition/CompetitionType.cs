/*
 * Lists the kinds of competition, each with a fixed integer code. Members 1 to 17 carry their
 * display text in a Description attribute. The later members have none, so EnumUtils.Description
 * returns the bare member name for them.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

/// <summary>
/// None is 0; the other numbers are stored values and must stay fixed.
/// </summary>
public enum CompetitionType
{
    None = 0,
    /// <summary>
    /// These texts contain no '|', so GetDescription gives the same text for every category type.
    /// </summary>
    [Description("Olympic Winter Games")] OlympicWinterGames = 1,
    [Description("World Championships")] WorldChampionships = 2,
    [Description("European Championships")] EuropeanChampionships = 3,
    [Description("Four Continents Championships")] FourContinentsChampionships = 4,
    [Description("World Junior Championships")] WorldJuniorChampionships = 5,
    [Description("Isu Grand Prix Series")] IsuGrandPrixSeries = 6,
    [Description("Isu Junior Grand Prix Series")] IsuJuniorGrandPrixSeries = 7,
    [Description("Isu World Team Trophy")] IsuWorldTeamTrophy = 8,
    [Description("International Competition")] InternationalCompetition = 9,
    [Description("Non Isu International Competition")] NonIsuInternationalCompetition = 10,
    [Description("National Championship")] NationalChampionship = 11,
    [Description("Sub National Championship")] SubNationalChampionship = 12,
    [Description("National Competition")] NationalCompetition = 13,
    [Description("Local Competition")] LocalCompetition = 14,
    [Description("Winter Universiade")] WinterUniversiade = 15,
    [Description("European Youth Olympic Games")] EuropeanYouthOlympicGames = 16,
    [Description("Youth Olympic Winter Games")] YouthOlympicWinterGames = 17,
    /// <summary>
    /// No Description from here on: Description() gives "TeamComposed", and SplitPascalCase turns
    /// it into "Team Composed".
    /// </summary>
    TeamComposed = 18,
    ClubTeamEvent = 19,
    SynchroTeam = 20,
    SingleEvent = 21,
    NebelhornTrophy = 22,
    Competition = 23,
    InternationalJudgingSystem = 24,
    JudgeTraining = 25,
    CompetitionPreview = 26,
    NationalChampionshipPreview = 27,
    CompetitionDivision = 28,
    CompetitionDivision2 = 29,
    NationalDevelopmentOrJuvenileChampionship = 30,
    FigureSkatingChampionship = 31,
    Synchronized = 32,
    Grandfinal = 33,
    /// <summary>
    /// No member has 34 to 37. A stored 35 cast to this enum is undefined, and Description() then
    /// returns "35".
    /// </summary>
    EVENT_MIXED = 38,
    DonaldsCup = 39,
    ICEDANCE = 40,
    Interclubpokal2016 = 41,
    Isu = 42,
    Other = 43,
    Team = 44,
    TeamFigureSkating = 45,
    Teams = 46,
    Trophy_of_Nations = 47,
}
