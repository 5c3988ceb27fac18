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

        RequestMajorityDeduction,

        SuggestMajorityDeduction,

        HideScreenScore,

        HideScreenJudges,

        HideScreenTechnical,

        ShowScreenScore,

        ShowScreenJudges,

        ShowScreenTechnical,

        RequestElementsAcceptation,

        RequestHelpForJudge,

        AddFreeTextMessage,

        FinishScoring,

        NewPostSegmentCalculation = 29,
    }
}
