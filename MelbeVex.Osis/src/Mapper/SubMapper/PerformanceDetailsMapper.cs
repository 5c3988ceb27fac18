/*
 * Copies the summary scores of one performance onto a competitor result and passes its element,
 * deduction and component lists to their own mappers. Map creates the rank record if it is missing
 * and overwrites four scores on every call. It then calls each sub-mapper only when that
 * sub-mapper's list is present.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper.SubMapper
{
    public class PerformanceDetailsMapper : IPerformanceDetailsMapper
    {
        public IAverageComponentScoreMapper AverageComponentScoreMapper { get; set; }
        public IDeductionMapper DeductionMapper { get; set; }
        public IElementsDataMapper ElementsMapper { get; set; }

        public void Map(OsisPerformanceDetails perfDetails, CompetitorResult competitorResult)
        {
            // A null result returns before anything is written, and no sub-mapper runs.
            if (competitorResult == null)
            {
                return;
            }

            if (competitorResult.CompetitorResultRankLegacy == null)
            {
                competitorResult.CompetitorResultRankLegacy = new CompetitorResultRankLegacy { CompetitorResult = competitorResult };
            }

            competitorResult.CompetitorResultRankLegacy.ComponentScore = perfDetails.TechnicalComponentScore.ToOsisDecimal();
            competitorResult.CompetitorResultRankLegacy.ElementScore = perfDetails.TechnicalElementScore.ToOsisDecimal();
            competitorResult.CompetitorResultRankLegacy.DeductionScore = perfDetails.DeductionSum.ToOsisDecimal();
            competitorResult.CompetitorResultRankLegacy.TotalScore = perfDetails.Points.ToOsisDecimal();

            // Technical elements were sent by the PCS
            if (perfDetails.ElementList?.Elements.Count > 0)
            {
                // A null or empty element list skips the call, so stored units and their scores
                // stay as they were.
                ElementsMapper.Map(perfDetails.ElementList, competitorResult);
            }

            // Sent deductions by referee
            if (perfDetails.DeductionList != null)
            {
                // Unlike the element and component checks, an empty deduction list still reaches
                // the mapper, which then clears any stored deductions.
                DeductionMapper.Map(perfDetails.DeductionList, competitorResult);
            }

            // Sent components by judges
            if (perfDetails.CriteriaList?.Count > 0)
            {
                AverageComponentScoreMapper.Map(perfDetails.CriteriaList, competitorResult);
            }
        }
    }
}
