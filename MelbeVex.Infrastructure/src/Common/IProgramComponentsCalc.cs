/*
 * Per-SkatingComponent decimal scores: trimmed from an ExecutedProgram, with an overload that also
 * takes an int judgeId, and untrimmed from a sequence of Judgement.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common;
public interface IProgramComponentsCalc
{
	Dictionary<SkatingComponent, decimal> CalculatedTrimmedScorePerComponent(ExecutedProgram executedProgram);
	Dictionary<SkatingComponent, decimal> CalculatedTrimmedScorePerComponent(ExecutedProgram executedProgram, int judgeId);
	Dictionary<SkatingComponent, decimal> CalculatedUntrimmedScorePerComponent(IEnumerable<Judgement> judgements);
}
