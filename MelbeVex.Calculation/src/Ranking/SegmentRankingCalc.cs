/*
 * Ranks every competitor result of one segment and, in team events, awards team points.
 * CalculateRank stores the segment, the team flag and the host nation in fields that the private
 * helpers read, so those fields must be set before any helper runs. It builds one SegmentRank per
 * result, fills internal and public totals from the executed-program calculator and flags new
 * personal and season bests. CreateRank then gives the same SegmentRank objects two rankings, a
 * public one from the public totals and an internal one from the internal totals, and sets
 * qualification marks. Team points are worked out last, from the internal rank.
 */
#region Using

using System.Diagnostics;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

#endregion

namespace MelbeVex.Calculation.Ranking;

public class SegmentRankingCalc : ISegmentRankingCalc
{
	/// <summary>
	/// Base team points for first place. GetMaxPoints adds one, so that subtracting an internal
	/// rank of 1 leaves exactly this value.
	/// </summary>
	private const int OLY_MAX_POINTS = 10;
	private const int WTT_MAX_POINTS = 12;
	private const int YOG_MAX_POINTS = 8;
	/// <summary>
	/// Per-call state, overwritten at the start of each CalculateRank and read by the private
	/// helpers.
	/// </summary>
	private Nation _hostNation;
	private bool _isTeamCompetition;
	private Segment _segment;

	/// <summary>
	/// The dependencies are used without null checks, so they must be assigned before CalculateRank
	/// is called.
	/// </summary>
	public IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

	public ILoggingWrapper LoggingTraceHandler { get; set; }

	public IRunSegmentCache RunSegmentCache { get; set; }

	public IEnumerable<SegmentRank> CalculateRank(Segment segment, string reason)
	{
		// A new JudgeOnly is passed when the caller gives none.
		return CalculateRank(segment, new JudgeOnly(), reason);
	}

	public IEnumerable<SegmentRank> CalculateRank(Segment segment, JudgeOnly judgeOnly)
	{
		return CalculateRank(segment, judgeOnly, "Unknown");
	}

	public IEnumerable<SegmentRank> CalculateRank(Segment segment, JudgeOnly judgeOnly, string reason)
	{
		var traceHandle = LoggingTraceHandler.TraceStart("Calculate Segment Ranking: " + reason);
		var stopwatch = new Stopwatch();
		stopwatch.Start();

		// These fields must be set before FillPoints and CreateRank run, because both read them.
		_segment = segment;

		var competitionEvent = segment.ParentCategory.ParentEvent;
		_isTeamCompetition = competitionEvent.IsTeamCompetition;
		_hostNation = competitionEvent.CompetitionSetting.Nation;

		var collection = new List<SegmentRank>();

		foreach (var competitorResult in segment.CompetitorResults)
		{
			var segmentRank =
				new SegmentRank
				{
					CompetitorResult = competitorResult,
					Competitor = competitorResult.Entry.Competitor,
					Segment = competitorResult.ParentSegment,
					Status = competitorResult.GetStatus(true)
				};

			// FillPoints has to run first: CheckForBestPerformance compares against the public
			// TotalScore that FillPoints may copy in.
			FillPoints(segmentRank, judgeOnly);
			segmentRank.BestPerformance = CheckForBestPerformance(segmentRank);
			collection.Add(segmentRank);
		}

		// CreateRank returns the entries in public-rank order, and that order is what the caller
		// receives.
		collection = CreateRank(collection, segment).ToList();

		if (_isTeamCompetition)
		{
			// Runs after CreateRank because team points depend on InternalRank and Rank.
			FillTeamPoints(collection);
		}

		stopwatch.Stop();
		LoggingTraceHandler.Info($"Calculate Segment Ranking {reason} {stopwatch.Elapsed}");
		LoggingTraceHandler.TraceStop(traceHandle);
		return collection;
	}

	public IEnumerable<SegmentRank> CalculateRank(Segment segment)
	{
		return CalculateRank(segment, "Unknown");
	}

	private bool CanSetQualificationMark(Segment segment)
	{
		// Qualification marks apply only outside team events and only when the segment names at
		// least one qualifying place.
		return !_isTeamCompetition && segment.NumberQualified > 0;
	}

	// ReSharper disable once FunctionComplexityOverflow
	private static BestPerformance CheckForBestPerformance(SegmentRank segmentRank)
	{
		var bestPerformance = new BestPerformance();
		var competitorResult = segmentRank.CompetitorResult;
		// Without a statistic for the participating competitor, both best flags stay unset.
		if (segmentRank.Competitor.GetParticipatingCompetitor(segmentRank.Segment,
				competitorResult.Competitor)?.Statistic == null)
		{
			return bestPerformance;
		}

		var currentPersonalBest = segmentRank.CompetitorResult.CurrentPersonalBest;
		var totalScore = segmentRank.TotalScore;
		// A stored best of zero means no earlier best, so no flag is raised. Example: best 180.50
		// and total 182.10 set NewPersonalBest.
		if (currentPersonalBest != decimal.Zero && currentPersonalBest < totalScore)
		{
			bestPerformance.NewPersonalBest = true;
		}

		var currentSeasonBest = segmentRank.CompetitorResult.CurrentSeasonBest;
		if (currentSeasonBest != decimal.Zero && currentSeasonBest < totalScore)
		{
			bestPerformance.NewSeasonBest = true;
		}

		return bestPerformance;
	}

	private bool CompetitorGetNoRank(SegmentRank segmentRank)
	{
		// An entry still to skate never gets a rank. Outside team events an invalid result also
		// gets none.
		if (segmentRank.CompetitorResult.NeedsToRun()
		    || !_isTeamCompetition && segmentRank.CompetitorResult.IsInvalid())
		{
			return true;
		}

		// In team events, a non-Active result status or an IRM on the entry during the team event
		// also leaves the rank at 0.
		return _isTeamCompetition &&
		       (segmentRank.CompetitorResult.Status != PerformanceStatus.Active || segmentRank.CompetitorResult.HasEntryIrmDuringTeamEvent(_isTeamCompetition));
	}

	private IEnumerable<SegmentRank> CreateRank(IList<SegmentRank> unsortedList, Segment segment)
	{
		// Both lists hold the same SegmentRank instances in different orders, so values set
		// through one are seen through the other.
		var list = FillListWithRanks(unsortedList)
			.OrderBy(detail => detail, new SegmentRankingComparer(false)).ToList();

		int nextFreeRank = 1;
		SegmentRank? lastSegmentRank = null;
		foreach (var segmentRank in list)
		{
			segmentRank.SortOrder = nextFreeRank++;
			segmentRank.IsRankEqual = false;
			if (lastSegmentRank != null)
			{
				// Adjacent entries that share a Rank are both flagged equal, and SortOrder still
				// stays unique.
				if (lastSegmentRank.Rank == segmentRank.Rank)
				{
					lastSegmentRank.IsRankEqual = true;
					segmentRank.IsRankEqual = true;
				}
			}

			lastSegmentRank = segmentRank;
		}

		var needsToRunCount = 0;
		var hostNationNeedsToRun = false;

		var internalList = FillListWithInternalRanks(unsortedList)
			.OrderBy(detail => detail, new SegmentRankingComparer(true)).ToList();

		nextFreeRank = 1;
		lastSegmentRank = null;

		foreach (var segmentRank in internalList)
		{
			if (segmentRank.CompetitorResult.NeedsToRun())
			{
				needsToRunCount++;
				if (!hostNationNeedsToRun)
				{
					hostNationNeedsToRun = IsHostNation(segmentRank);
				}
			}
		}

		// Places are held back for competitors still to skate. Example: 24 qualifiers with 3 still
		// to run means only ranks 1 to 21 are marked qualified now.
		var rankWithQualificationFlag = _segment.NumberQualified - needsToRunCount;

		foreach (var segmentRank in internalList)
		{
			segmentRank.InternalSortOrder = nextFreeRank++;
			// SetQualificationMark compares the public Rank, even though this loop walks the
			// internal order.
			SetQualificationMark(segmentRank, rankWithQualificationFlag);
			segmentRank.IsInternalRankEqual = false;
			if (lastSegmentRank != null)
			{
				if (lastSegmentRank.InternalRank == segmentRank.InternalRank)
				{
					lastSegmentRank.IsInternalRankEqual = true;
					segmentRank.IsInternalRankEqual = true;
				}
			}

			lastSegmentRank = segmentRank;
		}

		// The host-country place is granted only when no host-nation competitor is still to skate.
		if (!CanSetQualificationMark(segment) || hostNationNeedsToRun ||
		    segment.QualificationCriteria != QualificationCriteria.BestXWithHostCountry)
		{
			return list;
		}

		// Only the first host-nation entry in internal order is considered. A manual NotQualified
		// on it stops the search without qualifying anyone.
		foreach (var segmentRank in internalList)
		{
			if (!IsHostNation(segmentRank))
			{
				continue;
			}

			if (segmentRank.CompetitorResult.ManuallyQualifiedForNextRound == ManuallyQualificationMark.NotQualified)
			{
				break;
			}

			segmentRank.QualifiedForNextRound = QualificationMark.Qualified;
			segmentRank.InternalQualifiedForNextRound = QualificationMark.Qualified;
			break;
		}

		return list;
	}

	private IList<SegmentRank> FillListWithInternalRanks(IEnumerable<SegmentRank> resultWithPoints)
	{
		var list = SortInternalRanks(resultWithPoints).ToList();

		var internalRank = 1;
		SegmentRank? lastSegmentRank = null;
		foreach (var segmentRank in list)
		{
			if (segmentRank.CompetitorResult.NeedsToRun())
			{
				// Entries still to skate get internal rank 0, use up no rank number and do not
				// become the comparison entry for ties.
				segmentRank.InternalRank = 0;
			}
			else
			{
				var scoresAreEqual = lastSegmentRank != null && ScoreAreEqualToLastInternal(lastSegmentRank!, segmentRank);

				if (scoresAreEqual)
				{
					// Tied entries share a rank and the counter still advances, which gives
					// standard competition ranking. Example: 200, 190, 190, 180 become 1, 2, 2, 4.
					segmentRank.InternalRank = lastSegmentRank!.InternalRank;
				}
				else
				{
					segmentRank.InternalRank = internalRank;
				}

				internalRank++;
				lastSegmentRank = segmentRank;
			}
		}

		return list.ToList();
	}

	private IList<SegmentRank> FillListWithRanks(IEnumerable<SegmentRank> resultWithPoints)
	{
		var list = SortRanks(resultWithPoints).ToList();

		var rank = 1;
		SegmentRank? lastSegmentRank = null;
		foreach (var segmentRank in list)
		{
			if (CompetitorGetNoRank(segmentRank))
			{
				// Unranked entries keep rank 0 and leave the counter untouched, so the next ranked
				// entry is not pushed down.
				segmentRank.Rank = 0;
			}
			else
			{
				var scoresAreEqual = lastSegmentRank != null && ScoreAreEqualToLast(lastSegmentRank!, segmentRank);

				if (scoresAreEqual)
				{
					segmentRank.Rank = lastSegmentRank!.Rank;
				}
				else
				{
					segmentRank.Rank = rank;
				}

				rank++;
				lastSegmentRank = segmentRank;
			}
		}

		return list.ToList();
	}

	private void FillPoints(SegmentRank segmentRank, JudgeOnly judgeOnly)
	{
		var program = segmentRank.CompetitorResult.ExecutedProgram;
		// The calculator is created per entry and handed back to the factory for disposal once the
		// values have been read.
		var executedProgramCalcBase = ExecutedProgramCalcFactory.Create(program);
		var executedProgramValue = executedProgramCalcBase.GetExecutedProgramValue(judgeOnly, "Segment Ranking Calc");
		segmentRank.InternalTotalDeductions = executedProgramValue.TotalDeduction;
		segmentRank.InternalTotalElementScore = executedProgramValue.TotalElementScoreTrimmed;
		segmentRank.InternalTotalComponentScore = executedProgramValue.TotalProgramComponentScoreTrimmed;
		segmentRank.InternalTotalScore = executedProgramValue.TotalScore;
		ExecutedProgramCalcFactory.Dispose(executedProgramCalcBase);
		// Internal totals are always filled. Public totals are copied only when the rank has no
		// status, or in a team event whose result status is Active. Otherwise they are left as they
		// were.
		if (segmentRank.Status != PerformanceStatus.Active && (!_isTeamCompetition || segmentRank.CompetitorResult.Status != PerformanceStatus.Active))
		{
			return;
		}

		segmentRank.TotalDeductions = segmentRank.InternalTotalDeductions;
		segmentRank.TotalElementScore = segmentRank.InternalTotalElementScore;
		segmentRank.TotalComponentScore = segmentRank.InternalTotalComponentScore;
		segmentRank.TotalScore = segmentRank.InternalTotalScore;
	}

	private void FillTeamPoints(IEnumerable<SegmentRank> segmentRanks)
	{
		// Every competitor still to skate lowers the points of every ranked entry by one.
		var needsToRunCount = _segment.CompetitorResults.Count(result => result.NeedsToRun());
		foreach (var segmentRank in segmentRanks)
		{
			if (segmentRank.InternalRank <= 0)
			{
				continue;
			}

			// Example for the base of 10: the factor is 11, so internal rank 1 with nobody left to
			// skate earns 10, and rank 11 earns 0 and is skipped.
			var maxPoints = GetMaxPoints(_segment.ParentCategory.ParentEvent.CompetitionSetting) -
			                segmentRank.InternalRank -
			                needsToRunCount;
			if (maxPoints <= 0)
			{
				// Skipped entries keep whatever team points they already held.
				continue;
			}

			var team = segmentRank.Competitor as Team;
			var competitorResult = segmentRank.CompetitorResult;
			var teamMember = team?.GetParticipatingTeamMember(segmentRank.Segment, competitorResult.Competitor);

			if (segmentRank.Rank <= 0)
			{
				segmentRank.TeamPoints = 0;
				segmentRank.InternalTeamPoints = 0;
			}
			else if (segmentRank.Status != PerformanceStatus.Active ||
			         teamMember != null && teamMember.HasTeamMemberIrm())
			{
				// Internal points are kept only when the entry itself has an IRM. Public points
				// are always 0 in this branch.
				segmentRank.InternalTeamPoints = segmentRank.CompetitorResult.Entry.HasIrm() ? maxPoints : 0;
				segmentRank.TeamPoints = 0;
			}
			else
			{
				segmentRank.TeamPoints = maxPoints;
				segmentRank.InternalTeamPoints = maxPoints;
			}
		}
	}

	private static int GetMaxPoints(CompetitionSetting competitionSetting)
	{
		var maxPoints = OLY_MAX_POINTS;
		if (competitionSetting.CompetitionType == CompetitionType.IsuWorldTeamTrophy)
		{
			maxPoints = WTT_MAX_POINTS;
		}

		// The youth check comes last, so it overrides the World Team Trophy value.
		if (competitionSetting.IsYouthCompetition())
		{
			maxPoints = YOG_MAX_POINTS;
		}

		return maxPoints + 1;
	}

	private bool IsHostNation(SegmentRank segmentRank)
	{
		var competitorResult = segmentRank.CompetitorResult;
		var nocCode =
			segmentRank.Competitor.GetParticipatingCompetitor(segmentRank.Segment, competitorResult.Competitor)
				?.GetNocCode();
		var hostNocCode = _hostNation?.NocCode;
		// Comparison is ordinal and case-sensitive. A missing code on either side never matches.
		return !string.IsNullOrEmpty(nocCode) &&
		       !string.IsNullOrEmpty(hostNocCode) &&
		       string.Equals(nocCode, hostNocCode);
	}

	private bool ScoreAreEqualToLast(SegmentRank segmentRankLast, SegmentRank segmentRank)
	{
		if (segmentRankLast.TotalScore != segmentRank.TotalScore)
		{
			return false;
		}

		// The tie-break matches SortRanks: component score in a free segment, element score
		// otherwise.
		return _segment.IsFreeSegment()
			? segmentRankLast.TotalComponentScore == segmentRank.TotalComponentScore
			: segmentRankLast.TotalElementScore == segmentRank.TotalElementScore;
	}

	private bool ScoreAreEqualToLastInternal(SegmentRank segmentRankLast, SegmentRank segmentRank)
	{
		if (segmentRankLast.InternalTotalScore != segmentRank.InternalTotalScore)
		{
			return false;
		}

		// Same rule as ScoreAreEqualToLast, applied to the internal totals that SortInternalRanks
		// sorts by.
		return _segment.IsFreeSegment()
			? segmentRankLast.InternalTotalComponentScore == segmentRank.InternalTotalComponentScore
			: segmentRankLast.InternalTotalElementScore == segmentRank.InternalTotalElementScore;
	}

	private void SetQualificationMark(SegmentRank segmentRank, int rankWithQualificationFlag)
	{
		if (!CanSetQualificationMark(segmentRank.Segment))
		{
			segmentRank.QualifiedForNextRound = QualificationMark.NotApplicable;
			segmentRank.InternalQualifiedForNextRound = QualificationMark.NotApplicable;
		}
		else
		{
			// Beyond the qualifying places, only a manual Qualified mark lets the entry through.
			if (segmentRank.Rank > segmentRank.Segment.NumberQualified)
			{
				segmentRank.QualifiedForNextRound = QualificationMark.NotQualified;
				segmentRank.InternalQualifiedForNextRound = QualificationMark.NotQualified;

				if (segmentRank.CompetitorResult.ManuallyQualifiedForNextRound ==
				    ManuallyQualificationMark.Qualified)
				{
					segmentRank.QualifiedForNextRound = QualificationMark.Qualified;
					segmentRank.InternalQualifiedForNextRound = QualificationMark.Qualified;
				}
			}
			else if (segmentRank.Rank > 0 && segmentRank.Rank <= rankWithQualificationFlag)
			{
				segmentRank.QualifiedForNextRound = QualificationMark.Qualified;
				segmentRank.InternalQualifiedForNextRound = QualificationMark.Qualified;
				if (segmentRank.CompetitorResult.ManuallyQualifiedForNextRound ==
				    ManuallyQualificationMark.NotQualified)
				{
					segmentRank.QualifiedForNextRound = QualificationMark.NotQualified;
					segmentRank.InternalQualifiedForNextRound = QualificationMark.NotQualified;
				}
			}
			else
			{
				// This branch covers rank 0 and ranks in the held-back places. Internally, an
				// entry with an IRM counts as qualified.
				segmentRank.QualifiedForNextRound = QualificationMark.NotQualified;
				segmentRank.InternalQualifiedForNextRound = segmentRank.CompetitorResult.Entry.HasIrm()
					? QualificationMark.Qualified
					: QualificationMark.NotQualified;
			}
		}
	}

	private IEnumerable<SegmentRank> SortInternalRanks(IEnumerable<SegmentRank> resultWithPoints)
	{
		// Sorting is by total descending, with the same tie-break as ScoreAreEqualToLastInternal,
		// so tied entries end up next to each other.
		var segmentRanks = resultWithPoints.OrderByDescending(score => score.InternalTotalScore);

		return _segment.IsFreeSegment()
			? segmentRanks.ThenByDescending(rank => rank.InternalTotalComponentScore)
			: segmentRanks.ThenByDescending(rank => rank.InternalTotalElementScore);
	}

	private IEnumerable<SegmentRank> SortRanks(IEnumerable<SegmentRank> resultWithPoints)
	{
		var segmentRanks = resultWithPoints.OrderByDescending(score => score.TotalScore);

		return _segment.IsFreeSegment()
			? segmentRanks.ThenByDescending(rank => rank.TotalComponentScore)
			: segmentRanks.ThenByDescending(rank => rank.TotalElementScore);
	}
}
