/*
 * Lists the roles an official can hold at an event, with most roles carrying a display label
 * through the Description attribute. The members up to Unassigned take implicit values from 0 to
 * 20 in declaration order, and the last five are pinned to 21 through 25, so the whole range stays
 * gap-free.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Officials
{
    /// <summary>
    /// Role of an official at the event; each Description is the display label, and values follow
    /// declaration order from 0.
    /// </summary>
    public enum OfficialFunctionDto
    {
        [Description("Representative")]
        Representative,

        [Description("Event Delegate")]
        EventDelegate,

        [Description("Technical Delegate")]
        TechnicalDelegate,

        [Description("Technical Controller")]
        TechnicalController,

        [Description("Technical Specialist")]
        TechnicalSpecialist,

        [Description("Assistant Technical Specialist")]
        AssistantTechnicalSpecialist,

        [Description("Referee")]
        Referee,

        [Description("Judge")]
        Judge,

        [Description("Officials Assessment Commission")]
        OfficialsAssessmentCommission,

        [Description("Data Operator")]
        DataOperator,

        [Description("Replay Operator")]
        ReplayOperator,

        [Description("Medical Advisor")]
        MedicalAdvisor,

        [Description("Technical Official")]
        TechnicalOfficial,

        [Description("Team Official")]
        TeamOfficial,

        [Description("Team Technical Delegate")]
        TeamTechnicalDelegate,

        [Description("IF Delegate")]
        IfDelegate,

        [Description("Team IF Delegate")]
        TeamIfDelegate,

        JudgeAtReferee,

        Solist,

        TechnicalControllerAssistant,

        /// <summary>
        /// Unassigned is implicitly 20, which is why ChiefJudge starts at 21. Adding a member
        /// anywhere above this line would push Unassigned to 21, where it would share a value with
        /// ChiefJudge.
        /// </summary>
        Unassigned,
        ChiefJudge = 21,
        AssistantReferee = 22,
        BackupReferee = 23,
        JudgeBackup = 24,
        JudgeHigherLevel = 25,
    }
}
