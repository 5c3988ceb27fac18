/*
 * Declares a deduction calculator that maps judgements to int-keyed bool results for one
 * MajorityDeductionType, and lists MajorityDeductionValue items with or without a filter flag.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common.Calculation.Deductions;

public interface IMajorityDeductionCalc
{
	IDictionary<int, bool> GetDeductionPerJudge(IEnumerable<Judgement> judgements, MajorityDeductionType deductionType);
	IEnumerable<MajorityDeductionValue> GetDeductions();
	IEnumerable<MajorityDeductionValue> GetDeductions(bool showOnlyGivenDeductions);
}
