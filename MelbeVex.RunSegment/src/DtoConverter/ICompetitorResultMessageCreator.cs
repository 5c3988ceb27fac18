/*
 * Builds the per-competitor result detail blocks for publishing: bonuses, deductions, the judges'
 * given scores and the technical panel.
 */
using ServiceContracts.Publisher;
using ServiceContracts.Publisher.LiveScores;

namespace MelbeVex.RunSegment.DtoConverter
{
    public interface ICompetitorResultMessageCreator
    {
        BonusDetails CreateBonusInformation();
        DeductionDetails CreateDeductionInformation();
        GivenScore CreateJudgesInformation();
        TechnicalPanelDetails CreateTechnicalPanel();
    }
}
