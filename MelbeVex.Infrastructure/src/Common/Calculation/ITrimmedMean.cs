/*
 * Averages a list of decimal scores, either trimmed according to a TrimmedMean setting or
 * untrimmed.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common.Calculation;

public interface ITrimmedMean
{
	decimal TrimmedAverage(IList<decimal> scores, TrimmedMean trimmedMean);
	decimal UntrimmedAverage(IList<decimal> scores);
}
