/*
 * Builds the record indicators for one result. The two public overloads look up a result system
 * code for a category or a segment and pass it to one private helper. That helper adds a
 * personal-best entry and then a season-best entry, numbering them one after the other.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements;

public class RecordIndicator : IRecordIndicator
{
	public IResultSystemCode ResultSystemCode { get; set; }

	#region IRecordIndicator Members

	/// <summary>
	/// The `true` passed to GetFrom is forwarded as given, together with the category level.
	/// </summary>
	public recordIndicatorType[] GetRecordIndicatorTypes(BestPerformance bestPerformance, Category category)
	{
		var code = ResultSystemCode.GetFrom(category, Level.Category, true);
		return GetRecordIndicatorTypes(bestPerformance, code);
	}

	public recordIndicatorType[] GetRecordIndicatorTypes(BestPerformance bestPerformance, Segment segment)
	{
		var code = ResultSystemCode.GetFrom(segment, Level.Segment, true);
		return GetRecordIndicatorTypes(bestPerformance, code);
	}

	/// <summary>
	/// Order counts from 1 in the order entries are added. With both flags set, PB gets "1" and SB
	/// gets "2"; with only the season best set, SB gets "1".
	/// </summary>
	private static recordIndicatorType[] GetRecordIndicatorTypes(BestPerformance bestPerformance, string resultSystemCode)
	{
		List<recordIndicatorType> recordIndicatorTypes = new();
		var counter = 1;
		// The property pattern is false for a null bestPerformance, so a missing best performance
		// adds no entry.
		if (bestPerformance is { NewPersonalBest: true })
		{
			recordIndicatorType recordIndicatorType1 = new()
			{
				Order = counter.ToString(),
				Code = resultSystemCode,
				RecordType = "PB",
			};
			recordIndicatorTypes.Add(recordIndicatorType1);
			counter++;
		}

		if (bestPerformance is { NewSeasonBest: true })
		{
			recordIndicatorType recordIndicatorType1 = new()
			{
				Order = counter.ToString(),
				Code = resultSystemCode,
				RecordType = "SB",
			};
			recordIndicatorTypes.Add(recordIndicatorType1);
		}

		// Returns null rather than an empty array when neither flag is set.
		return recordIndicatorTypes.Count == 0 ? null : recordIndicatorTypes.ToArray();
	}

	#endregion
}
