/*
 * Turns a segment's ranking into ODF result entries, either for every ranked competitor of a
 * segment or for one competitor result. Both entry points record the current segment and drop the
 * cached ranks when it changes. They then read ranks through GetSegmentRanks or GetSegmentRank,
 * which compute them on first use through the ranking factory. Each rank becomes a resultType with
 * start order, competitor, and either rank, score, qualification and record indicators or an
 * invalid-result mark. It then gets extended results: a team entry in team competitions, plus
 * total, element, component and deduction details when the performance is active and unmarked.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.OdfHandling;

namespace MelbeVex.Odf.Builder.SubElements;

[OdfMessageType(documentTypeType.DT_RESULT, documentTypeType.DT_CURRENT)]
public class Result : IResult
{
	private readonly IExtendedResult _extendedResultComponent;
	private readonly IExtendedResult _extendedResultDeduction;
	private readonly IExtendedResult _extendedResultElement;
	private readonly IExtendedResult _extendedResultTotal;
	private readonly OdfMessageParameter _odfMessageParameter;
	/// <summary>
	/// Set on every call; true only when the segment-wide call asks for START_LIST status. It
	/// suppresses the detailed extended results.
	/// </summary>
	private bool _isStartList;
	/// <summary>
	/// The segment whose ranks are held in _segmentRanks; Equals against it decides whether the
	/// cache survives a call.
	/// </summary>
	private Segment _segment;
	/// <summary>
	/// Ranks are computed lazily once per segment and then reused; the cache is cleared when a
	/// later call names another segment.
	/// </summary>
	private List<SegmentRank> _segmentRanks;

	public Result(IExtendedResult extendedResultComponent, IExtendedResult extendedResultDeduction, IExtendedResult extendedResultElement, IExtendedResult extendedResultTotal, OdfMessageParameter odfMessageParameter)
	{
		_extendedResultComponent = extendedResultComponent;
		_extendedResultDeduction = extendedResultDeduction;
		_extendedResultElement = extendedResultElement;
		_extendedResultTotal = extendedResultTotal;
		_odfMessageParameter = odfMessageParameter;
		_segmentRanks = null;
	}
	#region IResult Members

	public ICompetitor Competitor { get; set; }
	public IOutputNames OutputNames { get; set; }
	public IRecordIndicator RecordIndicator { get; set; }
	public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

	/// <summary>
	/// Results follow the order of the computed rank list. SortOrder numbers them 1, 2, 3 and so
	/// on, replacing the "1" that CreateResultType sets.
	/// </summary>
	public IList<resultType> CreateResultsFor(Segment segment, SegmentSchedule segmentSchedule, resultStatusType resultStatus)
	{
		var results = new List<resultType>();
		if (!Equals(_segment, segment))
		{
			_segmentRanks = null;
		}
		_segment = segment;
		_isStartList = resultStatus == resultStatusType.START_LIST;

		var counter = 1;
		foreach (var segmentRank in GetSegmentRanks())
		{
			// Null when no schedule time carries this start number; it is passed on to the
			// competitor builder as is.
			var timeEntry = GetScheduleEntry(segmentSchedule, segmentRank.CompetitorResult);

			var result = GetResultType(segmentRank, timeEntry);
			result.SortOrder = counter.ToString();
			result.ExtendedResults = GetExtendedResults(segmentRank);

			results.Add(result);

			counter++;
		}

		return results;
	}

	/// <summary>
	/// Builds a one-element list for a single competitor, or an empty list for null input. It never
	/// treats the output as a start list.
	/// </summary>
	public IList<resultType> CreateResultsFor(CompetitorResult competitorResult, SegmentSchedule segmentSchedule)
	{
		List<resultType> results = new();
		if (competitorResult == null)
		{
			return results;
		}

		_isStartList = false;
		if (!Equals(_segment, competitorResult.ParentSegment))
		{
			_segmentRanks = null;
		}
		_segment = competitorResult.ParentSegment;

		var timeEntry = GetScheduleEntry(segmentSchedule, competitorResult);

		// Ranks for the whole parent segment are computed, or reused, and the entry for this
		// competitor result is picked by Equals.
		var segmentRank = GetSegmentRank(competitorResult);
		var result = GetResultType(segmentRank, timeEntry);
		results.Add(result);
		results[0].ExtendedResults = GetExtendedResults(segmentRank);
		return results;
	}
	#endregion

	private void CalculateRanks()
	{
		// The ranking label is "ODF " followed by the message type. The list is materialized with
		// ToList before the calculator is handed back to the factory for disposal.
		var segmentRankingCalc = SegmentRankingCalcFactory.Create();
		_segmentRanks = segmentRankingCalc.CalculateRank(_segment, $"ODF {_odfMessageParameter.MessageType}").ToList();
		SegmentRankingCalcFactory.Dispose(segmentRankingCalc);
	}

	/// <summary>
	/// Produces exactly one "ER"/"TEAM" entry, whose Value2 is the competitor's accreditation id
	/// for the event's competition setting, or null if none is found.
	/// </summary>
	private List<extendedResultsDataType> CreateExtendedResultsForTeam(SegmentRank segmentRank, TeamMember teamMember)
	{
		var competitionEvent = segmentRank.Segment.ParentCategory.ParentEvent;

		var extendedResults = new List<extendedResultsDataType>();
		var accreditationId = segmentRank.Competitor.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId;
		var cr = segmentRank.CompetitorResult;
		string irm;
		string value;
		switch (cr.Status)
		{
			case PerformanceStatus.Active:
				// Es ist das Team qualifiziert
				if (segmentRank.Rank > 0 && segmentRank.TeamPoints > 0)
				{
					irm = null;
					value = segmentRank.TeamPoints.ToOdfPoints();
				}
				// Das Team ist selbst disqualifiziert
				else if (cr.HasTeamIrm(competitionEvent.IsTeamCompetition))
				{
					irm = OutputNames.GetInvalidResultMarkName(segmentRank.Status);
					value = null;
				}
				//das entsprechende Teammtglied ist disqualifiziert
				else if (teamMember != null && teamMember.HasTeamMemberIrm())
				{
					irm = OutputNames.GetInvalidResultMarkName(teamMember.Status);
					value = null;
				}
				// Im Team Wettbewerb ist ein Mannschaftsmitglied disqualifiziert
				else if (cr.Entry.HasIndividualIrm())
				{
					irm = OutputNames.GetInvalidResultMarkName(cr.Entry.Status);
					value = null;
				}
				else
				{
					irm = null;
					value = null;
				}

				break;
			case PerformanceStatus.WithDrawn:
			case PerformanceStatus.NoPerf:
			case PerformanceStatus.Disqualified:
				// Es ist das Team nicht qualifiziert oder ein Mitglied disqualifiziert
				irm = OutputNames.GetInvalidResultMarkName(cr.Status);
				value = segmentRank.TeamPoints.ToOdfPoints();
				// An empty formatted score is normalized to null so the Value attribute is left
				// out.
				if (string.IsNullOrEmpty(value))
				{
					value = null;
				}

				break;
			default:
				irm = null;
				value = null;
				break;
		}

		extendedResults.Add(new extendedResultsDataType("ER", "TEAM")
		{
			IRM = irm,
			Value = value,
			Value2 = accreditationId
		});
		return extendedResults;
	}

	/// <summary>
	/// Base fields come from the start number. Rank, result, IRM and result type start as null and
	/// stay so for competitors that still need to run.
	/// </summary>
	private resultType CreateResultType(SegmentRank segmentRank, TimeEntry timeEntry)
	{
		CompetitorResult cr = segmentRank.CompetitorResult;
		resultType resultType = new()
		{
			StartOrder = cr.StartNumber.ToString(),
			StartSortOrder = cr.StartNumber.ToString(),
			SortOrder = "1",
			Competitor = this.Competitor.CreateCompetitorFor(cr, timeEntry),
			Rank = null,
			Result = null,
			IRM = null,
			ResultType = null
		};
		if (cr.NeedsToRun())
		{
			return resultType;
		}

		// Prüfung ob der Athlet des Teams disqualifiziert ist
		TeamMember teamMember = (segmentRank.Competitor as Team)?.GetParticipatingTeamMember(segmentRank.Segment, segmentRank.CompetitorResult.Competitor);
		// The mark defaults to the rank status, is overridden by a marked team member, and is
		// overridden again by a marked individual entry, so the entry's mark wins when both are
		// set.
		var irm = OutputNames.GetInvalidResultMarkName(segmentRank.Status);
		var hasTeamMemberIrm = false;
		var hasCompetitorIrm = false;
		if (teamMember != null && teamMember.HasTeamMemberIrm())
		{
			hasTeamMemberIrm = true;
			irm = OutputNames.GetInvalidResultMarkName(teamMember.Status);
		}

		if (cr.Entry.HasIndividualIrm())
		{
			hasCompetitorIrm = true;
			irm = OutputNames.GetInvalidResultMarkName(cr.Entry.Status);
		}

		// A points result needs a positive rank and no member or entry mark. Any other case,
		// including rank 0 with no mark, is reported as an IRM result.
		if (segmentRank.Rank > 0 && !hasTeamMemberIrm && !hasCompetitorIrm)
		{
			resultType.Rank = segmentRank.Rank.ToString();
			resultType.ResultType = "POINTS";
			resultType.Result = segmentRank.TotalScore.ToOdfScore();
			// "Q" is set only when the rank is qualified and the segment qualifies at least one
			// competitor.
			resultType.QualificationMark = segmentRank.QualifiedForNextRound == QualificationMark.Qualified && segmentRank.Segment.NumberQualified > 0 ? "Q" : null;
			// Record indicators are added for every message type except DT_CURRENT.
			if (_odfMessageParameter.MessageType != documentTypeType.DT_CURRENT)
			{
				resultType.RecordIndicators = RecordIndicator.GetRecordIndicatorTypes(segmentRank.BestPerformance, segmentRank.Segment);
			}

			// RankEqual is only flagged for tied ranks; the early return leaves RankEqualSpecified
			// false.
			if (string.IsNullOrEmpty(resultType.Rank) || !segmentRank.IsRankEqual)
			{
				return resultType;
			}

			resultType.RankEqualSpecified = true;
			resultType.RankEqual = rankEqualType.Y;
		}
		else
		{
			resultType.ResultType = "IRM";
			resultType.IRM = irm;
		}

		return resultType;
	}

	private extendedResultsDataType[] GetExtendedResults(SegmentRank segmentRank)
	{
		List<extendedResultsDataType> extendedResults = new();

		CompetitorResult cr = segmentRank.CompetitorResult;
		Segment segment = cr.ParentSegment;

		var teamMember = (segmentRank.Competitor as Team)?.GetParticipatingTeamMember(segmentRank.Segment, segmentRank.CompetitorResult.Competitor);
		// Name kept as is; the flag is true when the participating team member carries a mark.
		var hasParticipatingTM = teamMember?.HasTeamMemberIrm() ?? false;
		var hasPerformanceIrm = cr.Entry.HasIndividualIrm();

		// A segment without a category or event counts as a non-team competition.
		if (segment.ParentCategory?.ParentEvent?.IsTeamCompetition ?? false)
		{
			if (_odfMessageParameter.MessageType == documentTypeType.DT_RESULT || _odfMessageParameter.MessageType == documentTypeType.DT_CURRENT)
			{
				List<extendedResultsDataType> resultsTeam = CreateExtendedResultsForTeam(segmentRank, teamMember);
				if (resultsTeam != null)
				{
					extendedResults.AddRange(resultsTeam);
				}
			}
		}

		// Start lists, inactive performances and marked results get only the team entry, or null
		// when there is none.
		if (_isStartList || cr.Status != PerformanceStatus.Active || hasParticipatingTM || hasPerformanceIrm)
		{
			return extendedResults.Count == 0 ? null : extendedResults.ToArray();
		}

		// Detail blocks are appended in this order: total, element, component, deduction.
		extendedResults.AddRange(_extendedResultTotal.GetExtendedResult(cr));
		extendedResults.AddRange(_extendedResultElement.GetExtendedResult(cr));
		extendedResults.AddRange(_extendedResultComponent.GetExtendedResult(cr));
		extendedResults.AddRange(_extendedResultDeduction.GetExtendedResult(cr));

		return extendedResults.Count == 0 ? null : extendedResults.ToArray();
	}

	private resultType GetResultType(SegmentRank segmentRank, TimeEntry timeEntry)
	{
		return CreateResultType(segmentRank, timeEntry);
	}

	/// <summary>
	/// Matches by start number and returns the first match, or null when nothing matches.
	/// </summary>
	private static TimeEntry GetScheduleEntry(SegmentSchedule segmentSchedule, CompetitorResult competitorResult)
	{
		return segmentSchedule.Times.FirstOrDefault(dto => dto.StartNumber == competitorResult.StartNumber);
	}

	private SegmentRank GetSegmentRank(CompetitorResult competitorResult)
	{
		if (_segmentRanks == null)
		{
			CalculateRanks();
		}

		// Returns null when this competitor result is not in the computed ranks.
		return _segmentRanks?.FirstOrDefault(x => Equals(x.CompetitorResult, competitorResult));
	}

	private IEnumerable<SegmentRank> GetSegmentRanks()
	{
		if (_segmentRanks == null)
		{
			CalculateRanks();
		}

		return _segmentRanks;
	}
}
