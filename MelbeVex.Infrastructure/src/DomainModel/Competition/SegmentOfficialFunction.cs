/*
 * Lists the roles an official can hold on a segment panel; values 0 to 11 carry a Description with
 * their display text.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

/// <summary>
/// The numbering differs from OfficialFunction, so map by name, not by value.
/// </summary>
public enum SegmentOfficialFunction
{
    /// <summary>
    /// Referee is 0 here but 6 in OfficialFunction.
    /// </summary>
    [Description("Referee")]
    Referee = 0,
    [Description("Judge")]
    Judge = 1,
    [Description("Technical Controller")]
    TechnicalController = 2,
    [Description("Technical Specialist")]
    TechnicalSpecialist = 3,
    [Description("Assistant Technical Specialist")]
    AssistantTechnicalSpecialist = 4,
    [Description("Data Operator")]
    DataOperator = 5,
    [Description("Replay Operator")]
    ReplayOperator = 6,
    [Description("ISU")]
    ISU = 7,
    [Description("Technical Operator")]
    TechnicalOperator = 8,
    [Description("Analyst")]
    Analyst = 9,
    [Description("Track Side")]
    TrackSide = 10,
    [Description("Other")]
    Other = 11,
    /// <summary>
    /// No Description from here on, and the numbers jump: 14, 15 and 18 to 21 have no member.
    /// </summary>
    Assistant = 12,
    None = 13,
    TLC = 16,
    Accountant = 17,
    ExpertJudge = 22,
}
