/*
 * Declares the scoring-interface contracts: one synchronous UpdateSkater call plus Task-based
 * update and query methods that receive an IScoringServer for reaching connected clients.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DradeZa.FigureSkating.Scoring.ServiceContracts;

namespace ServiceContracts.ScoringInterface
{
    public interface IScoringInterfaceService
    {
        Response UpdateSkater(Request request);
        /// <summary>
        /// Both init and verify default to false, so a call that passes only the list and clients
        /// runs with both flags off.
        /// </summary>
        Task<List<ElementDto>> UpdateElements(List<ElementDto> elements, IScoringServer clients, Boolean init = false, Boolean verify = false);
        Task<EventDto> GetEventInformation(int segmentId);
        Task<List<DeductionScoreDto>> UpdateDeductions(List<DeductionScoreDto> deductions, JudgeDto judge, IScoringServer clients);
        Task<List<ElementScoreDto>> UpdateElementGoe(List<ElementScoreDto> elementScores, JudgeDto judge, IScoringServer clients);
        Task<List<ComponentScoreDto>> UpdateComponents(List<ComponentScoreDto> components, JudgeDto judge, IScoringServer clients);
        Task Help(int judgeId, IScoringServer clients);
        Task<ScoresConfirmedDto> ScoresConfirmed(JudgeDto judge, bool confirmed, IScoringServer clients);
        Task UpdatePanelStatus(PanelStateDto panelState, IScoringServer clients);
        Task<EmptyDto> UpdateCutterTimes(List<ElementDto> elements, IScoringServer clients);
    }

    /// <summary>
    /// Declares the same UpdateSkater signature as IScoringInterfaceService, so a single public
    /// method on a class that implements both interfaces satisfies both.
    /// </summary>
    public interface IScoringInterfaceInternal
    {
        Response UpdateSkater(Request request);
    }
}
