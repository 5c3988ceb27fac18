/*
 * Names the commands and state changes passed between judges' input and the expert system,
 * numbered from 0 in declaration order.
 */
namespace ServiceContracts.ExpertLegacy
{
    /// <summary>
    /// Messages exchanged between judges' input and the expert system.
    /// </summary>
    public enum JudgeExpertMessageType
    {
        HurryUp,

        CheckElements,

        CheckComponents,

        ResetHelpRequest,

        Lock,

        Unlock,

        JudgeOn,

        JudgeOff,

        MainJudgeOn,

        MainJudgeOff,

        BackupJudgeOn,

        BackupJudgeOff,

        AuthorizeElements,

        AllJudgesOn,

        AllJudgesOff,

        HideScreenScore,

        HideScreenJudges,

        HideScreenTechnical,

        ShowScreenScore,

        ShowScreenJudges,

        ShowScreenTechnical,

        RequestElementsAcceptation,

        /// <summary>
        /// RequestElementsAcceptation is implicitly 21, so 22 to 28 are unused. The pin holds this
        /// value at 29 whatever is added above.
        /// </summary>
        NewPostSegmentCalculation = 29,
    }
}
