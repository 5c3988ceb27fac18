/*
 * Display names for invalid-result marks, from a nullable PerformanceStatus or EntryStatus
 * together with an OutputDescriptionType, and position names for majority and minority deduction
 * types.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common;
public interface IOutputNames
{
	string GetInvalidResultMarkName(PerformanceStatus? status, OutputDescriptionType outputDescriptionType);
	string GetInvalidResultMarkName(EntryStatus? status, OutputDescriptionType outputDescriptionType);
	string GetMajorityDeductionPositionName(MajorityDeductionType majorityDeductionType);
	string GetMinorityDeductionPositionName(DeductionType deductionType);
}
