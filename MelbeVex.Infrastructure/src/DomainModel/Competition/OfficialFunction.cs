/*
 * Official roles with two numberings, the stored value and an EnumOrder ranking; the two orders
 * differ, so sorting by one does not give the order of the other.
 */
namespace MelbeVex.Infrastructure.DomainModel.Competition;

public enum OfficialFunction
{
    [EnumOrder(Order = 0)]
    Representative = 0,
    [EnumOrder(Order = 10)]
    EventDelegate = 1,
    [EnumOrder(Order = 20)]
    TechnicalDelegate = 2,
    [EnumOrder(Order = 30)]
    TechnicalController = 3,
    [EnumOrder(Order = 40)]
    TechnicalSpecialist = 4,
    [EnumOrder(Order = 50)]
    AssistantTechnicalSpecialist = 5,
    /// <summary>
    /// Referee ranks 21, right after TechnicalDelegate at 20 and before TechnicalController at 30,
    /// although its value is 6.
    /// </summary>
    [EnumOrder(Order = 21)]
    Referee = 6,
    [EnumOrder(Order = 70)]
    Judge = 7,
    [EnumOrder(Order = 80)]
    OfficialsAssessmentCommission = 8,
    [EnumOrder(Order = 90)]
    DataOperator = 9,
    [EnumOrder(Order = 100)]
    ReplayOperator = 10,
    [EnumOrder(Order = 110)]
    MedicalAdvisor = 11,
    [EnumOrder(Order = 120)]
    TechnicalOfficial = 12,
    [EnumOrder(Order = 130)]
    TeamOfficial = 13,
    /// <summary>
    /// TeamTechnicalDelegate shares rank 20 with TechnicalDelegate, and IfDelegate and
    /// TeamIfDelegate share rank 15, so any order among tied roles comes from how the sort breaks
    /// ties.
    /// </summary>
    [EnumOrder(Order = 20)]
    TeamTechnicalDelegate = 14,
    [EnumOrder(Order = 15)]
    IfDelegate = 15,
    [EnumOrder(Order = 15)]
    TeamIfDelegate = 16,
    [EnumOrder(Order = 200)]
    Unknown = 23,
    /// <summary>
    /// From here on the members have no EnumOrder attribute; Unknown above ranks 200, and the
    /// values jump from 16 to 23.
    /// </summary>
    MedicalTeamLeader = 24,
    NotAssigned = 25,
    Physiotherapist = 26,
    TeamLeader = 27,
    TechnicalDelegateWorlds = 28,
    TechnicalEntourageWorlds = 29,
    SkGirlsSynchJudge = 30,
    SkJudgeSynchronized = 31
}
