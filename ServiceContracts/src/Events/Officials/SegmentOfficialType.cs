/*
 * Names the roles an official can hold in a segment, and only the first seven carry Description
 * text. VideoJudge takes the implicit value 10, so the explicit values 11 to 14 continue without a
 * gap.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Officials
{
    public enum SegmentOfficialType
    {
        [Description("Referee")]
        Referee,

        [Description("Judge")]
        Judge,

        [Description("Technical Controller")]
        TechnicalController,

        [Description("Technical Specialist")]
        TechnicalSpecialist,

        [Description("Assistant Technical Specialist")]
        AssistantTechnicalSpecialist,

        [Description("Data Operator")]
        DataOperator,

        [Description("Replay Operator")]
        ReplayOperator,

        Accountant,

        ChiefOfCompetition,

        Etc,

        VideoJudge,
        Technical = 11,
        TechnicalAssistant = 12,
        StartingAssistant = 13,
        ScoreboardAssistant = 14,
    }
}
