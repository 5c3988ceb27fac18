using System.Collections.Generic;
using System.Threading.Tasks;

namespace DradeZa.FigureSkating.Scoring.ServiceContracts
{
    /// <summary>
    /// Calls the scoring hub makes on the connected scoring devices. JudgeIndex arguments are the
    /// panel positions; a device acts only on calls meant for its own position.
    /// </summary>
    public interface IScoringServer
    {
        Task BonusChanged(BonusDto bonus);
        Task CurrentSkaterChanged(int skaterId, bool isInitDevice);
        Task CurrentStateChanged(PerformanceState state);
        Task ElementsAuthorized();
        Task EnableFeatures(Dictionary<PermissionForScoringFeatureDto, bool> features);
        Task FreeTextMessage(int judgeIndex, string message);
        Task HelpResolved(int judgeIndex);
        /// <summary>
        /// hide shows or hides the screen of one judge; isReferee picks the referee's device.
        /// </summary>
        Task HideScreen(bool hide, int judgeIndex, bool isReferee);
        Task HideScreenAll(bool hide, bool isReferee);
        Task HurryUp(int judgeIndex);
        Task HurryUpAll();
        Task LockScreenAll(bool locked);
        Task ResetElementsAuthorized();
        Task ResetScoresConfirmed(int judgeId);
        Task RunningTime(string runningTime);
        Task SecondHalfChanged(bool isSecondHalf);
        /// <summary>
        /// isSelected is true when the segment was selected and false when it was left.
        /// </summary>
        Task SegmentChanged(int segmentId, bool isSelected);
    }

    /// <summary>
    /// Methods the scoring devices call on the scoring hub.
    /// </summary>
    public interface IScoringServerToFsm
    {
        Task<List<ElementTypeDto>> GetCustomElementTypes(CategoryGroup categoryGroup, int segmentId);
        Task<List<ElementGroupDto>> GetElementGroupInformation(CategoryGroup categoryGroup, int segmentId);
        Task<EventDto> GetEventInformation(int segmentId);
        Task<FsmStatusDto> GetFsmStatus();
        Task Help(int judgeId);
        Task<ScoresConfirmedDto> ScoresConfirmed(JudgeDto judge, bool confirmed);
        Task<List<ComponentScoreDto>> UpdateComponents(List<ComponentScoreDto> components, JudgeDto judge);
        Task<EmptyDto> UpdateCutterTimes(List<ElementDto> elements);
        Task<List<DeductionScoreDto>> UpdateDeductions(List<DeductionScoreDto> deductions, JudgeDto judge);
        Task<List<ElementScoreDto>> UpdateElementGoe(List<ElementScoreDto> elementScores, JudgeDto judge);
        /// <summary>
        /// init loads the elements without storing them; verify marks the list as verified.
        /// </summary>
        Task<List<ElementDto>> UpdateElements(List<ElementDto> elements, bool init = false, bool verify = false);
        Task UpdatePanelStatus(PanelStateDto panelState);
    }
}
