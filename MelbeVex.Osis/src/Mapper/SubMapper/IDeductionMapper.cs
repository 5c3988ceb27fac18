/*
 * Contract that maps an OSIS deduction list onto a competitor result.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper.SubMapper;

public interface IDeductionMapper
{
    void Map(OsisDeductionList deductionList, CompetitorResult competitorResult);
}
