/*
 * Rebuilds a result's legacy component-score dictionary from OSIS criteria. It creates the legacy
 * record when missing and clears the old scores. Each criterion with positive points is then
 * stored under the enum value derived from its 1-based index.
 */
using System;
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper.SubMapper
{
    public class AverageComponentScoreMapper : IAverageComponentScoreMapper
    {
        public void Map(List<OsisCriteria> detailsCriteriaList, CompetitorResult competitorResult)
        {
            // A null result is ignored and the criteria are not read.
            if (competitorResult == null)
                return;
            if (competitorResult.CompetitorResultRankLegacy == null)
                competitorResult.CompetitorResultRankLegacy = new CompetitorResultRankLegacy {CompetitorResult = competitorResult};
            // Cleared first so components absent from this feed do not keep earlier scores.
            competitorResult.CompetitorResultRankLegacy.SkatingComponents.Clear();
            foreach (var detailsCriteria in detailsCriteriaList)
            {
                // Zero or negative points are skipped, leaving that component out of the
                // dictionary.
                if(detailsCriteria.Points.ToOsisDecimal() <= 0)
                    continue;
                
                // The 1-based index becomes a zero-based enum value: Index 3 gives "2", which
                // parses to the member with value 2.
                Enum.TryParse((Convert.ToInt32(detailsCriteria.Index) - 1).ToString(), out SkatingComponent skatingComponent);
                // A repeated index overwrites the earlier score instead of throwing on Add.
                if (competitorResult.CompetitorResultRankLegacy.SkatingComponents.ContainsKey(skatingComponent))
                    competitorResult.CompetitorResultRankLegacy.SkatingComponents[skatingComponent] = detailsCriteria.Points.ToOsisDecimal();
                else
                    competitorResult.CompetitorResultRankLegacy.SkatingComponents.Add(skatingComponent,
                        detailsCriteria.Points.ToOsisDecimal());
            }
        }
    }
}
