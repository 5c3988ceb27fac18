/*
 * Builds a team standing for the event that owns the given segment. Each public call rebuilds the
 * shared _teamRanks list with one empty entry per accredited team. FillRanking then runs a segment
 * ranking calculator over the short segments of every category, and for the final also over the
 * free segments, adding each team's segment ranks and points. Rank, sort order and the final flag
 * are not computed here but copied from each team's TeamRankLegacy record.
 * SegmentRankingCalcFactory must be assigned before either public method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Osis.Calculation
{
	/// <summary>
	/// This is the legacy team ranking calc
	/// </summary>
	public class TeamRankingCalcLegacy : ITeamRankingCalc
	{
		/// <summary>
		/// Assigned from outside; FillRanking calls Create and Dispose on it, so it must be set
		/// before any calculation runs.
		/// </summary>
		public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }
		/// <summary>
		/// The segment being evaluated; it gives access to the event and decides which points count
		/// as current.
		/// </summary>
		private readonly Segment _segment;
		/// <summary>
		/// Recreated by CreateEmptyTeamRanks at the start of each public call; the private steps
		/// fill this list, so they must run after it is created.
		/// </summary>
		private IList<TeamRank> _teamRanks;

		public TeamRankingCalcLegacy(Segment segment)
		{
			_segment = segment;
		}

		public IEnumerable<TeamRank> Calculate()
		{
			CreateEmptyTeamRanks();
			CalculateFinalRound();
			// Sorting uses the TotalSortOrder copied from TeamRankLegacy; teams skipped in
			// SetTotalRankAndSortOrder keep the value a new TeamRank starts with.
			return _teamRanks
				.OrderBy(rank => rank.TotalSortOrder);
		}

		public IEnumerable<TeamRank> CalculateQualification()
		{
			CreateEmptyTeamRanks();
			CalculateQualificationRound();
			return _teamRanks
				.OrderBy(rank => rank.TotalSortOrder);
		}

		/// <summary>
		/// Free segments are added on top of the short-segment pass, so final totals include both;
		/// SetTotalRankAndSortOrder runs after each pass.
		/// </summary>
		private void CalculateFinalRound()
		{
			// Calculate the prequalification ranking
			CalculateQualificationRound();

			// Take the Free Segments
			var freeSegments = _segment.ParentCategory.ParentEvent.Categories
				.SelectMany(segment => segment.Segments)
				.Where(segment => segment.IsFreeSegment());

			FillRanking(freeSegments);
		}

		/// <summary>
		/// Segments are gathered from every category of the event, not only from the category of
		/// _segment, so team points span all disciplines.
		/// </summary>
		private void CalculateQualificationRound()
		{
			// Take the Segments
			var shortSegments = _segment.ParentCategory.ParentEvent.Categories
								.SelectMany(segment => segment.Segments)
								.Where(segment => segment.IsShortSegment());

			FillRanking(shortSegments);
		}

		private void CreateEmptyTeamRanks()
		{
			_teamRanks = new List<TeamRank>();
			// The keys of TeamAccreditations define the team set; results for teams missing here
			// are dropped in FillRanking.
			foreach (var x in _segment.ParentCategory.ParentEvent.CompetitionSetting.TeamAccreditations)
			{
				_teamRanks.Add(new TeamRank
				{
					Team = x.Key
				});
			}
		}

		private void FillRanking(IEnumerable<Segment> segments)
		{
			// One calculator instance serves every segment and is handed back to the factory after
			// the loop.
			var segmentRankCalc = SegmentRankingCalcFactory.Create();
			foreach (var segment in segments)
			{
				foreach (var segmentRank in segmentRankCalc.CalculateRank(segment))
				{
					var team = segmentRank.Competitor as Infrastructure.DomainModel.Athletes.Team;

					var teamRank = _teamRanks.FirstOrDefault(teamRankTemp => teamRankTemp.Team.Equals(team));
					// Results whose competitor matches no accredited team are skipped.
					if (teamRank == null) continue;

					// An empty list from the indexer is replaced by a new one-item list; otherwise
					// the rank is appended to the existing list.
					var segmentRankingList = teamRank[segment];
					if (segmentRankingList.Count == 0)
					{
						teamRank[segment] = new List<SegmentRank>
						{
							segmentRank
						};
					}
					else
					{
						segmentRankingList.Add(segmentRank);
					}

					// Three running totals: all segments, all segments except _segment, and short
					// segments only. Example: 10 points in the current short segment and 8 in
					// another short segment give 18, 8 and 18.
					teamRank.TotalTeamPoints += segmentRank.TeamPoints;
					if (!segment.Equals(_segment))
					{
						teamRank.TotalTeamPointsWithoutCurrent += segmentRank.TeamPoints;
					}

					// This check uses the rank's own segment, not the loop variable.
					if (segmentRank.Segment.IsShortSegment())
					{
						teamRank.QualificationTotalTeamPoints += segmentRank.TeamPoints;
					}
				}
			}
			SegmentRankingCalcFactory.Dispose(segmentRankCalc);
			SetTotalRankAndSortOrder();
		}

		/// <summary>
		/// Picks the stored total rank for the category and segment type; any type other than Short
		/// reads the Free value, and other categories or a missing legacy record give 0.
		/// </summary>
		private static int GetPreviousTeamRank(TeamRank teamRank, Segment segment)
		{
			var segmentType = segment.SegmentType;
			switch (segment.ParentCategory.Type)
			{
				case Category.Types.Men:
					return segmentType == Segment.Types.Short
						? teamRank.Team.TeamRankLegacy?.TotalRankAfterMenShort ?? 0
						: teamRank.Team.TeamRankLegacy?.TotalRankAfterMenFree ?? 0;
				case Category.Types.Ladies:
					return segmentType == Segment.Types.Short
						? teamRank.Team.TeamRankLegacy?.TotalRankAfterLadiesShort ?? 0
						: teamRank.Team.TeamRankLegacy?.TotalRankAfterLadiesFree ?? 0;
				case Category.Types.Pairs:
					return segmentType == Segment.Types.Short
						? teamRank.Team.TeamRankLegacy?.TotalRankAfterPairsShort ?? 0
						: teamRank.Team.TeamRankLegacy?.TotalRankAfterPairsFree ?? 0;
				case Category.Types.IceDance:
					return segmentType == Segment.Types.Short
						? teamRank.Team.TeamRankLegacy?.TotalRankAfterIceDanceShort ?? 0
						: teamRank.Team.TeamRankLegacy?.TotalRankAfterIceDanceFree ?? 0;
				case Category.Types.NotSelected:
				case Category.Types.OneFootSkating:
				case Category.Types.SynchronizedSkating:
				default:
					break;
			}
			return 0;
		}

		/// <summary>
		/// Uses the same selection as GetPreviousTeamRank, but for sort order.
		/// </summary>
		private static int GetPreviousTeamSortOrder(TeamRank teamRank, Segment segment)
		{
			var segmentType = segment.SegmentType;
			switch (segment.ParentCategory.Type)
			{
				case Category.Types.Men:
					return segmentType == Segment.Types.Short
						? teamRank.Team.TeamRankLegacy?.TotalSortOrderAfterMenShort ?? 0
						: teamRank.Team.TeamRankLegacy?.TotalSortOrderAfterMenFree ?? 0;
				case Category.Types.Ladies:
					return segmentType == Segment.Types.Short
						? teamRank.Team.TeamRankLegacy?.TotalSortOrderAfterLadiesShort ?? 0
						: teamRank.Team.TeamRankLegacy?.TotalSortOrderAfterLadiesFree ?? 0;
				case Category.Types.Pairs:
					return segmentType == Segment.Types.Short
						? teamRank.Team.TeamRankLegacy?.TotalSortOrderAfterPairsShort ?? 0
						: teamRank.Team.TeamRankLegacy?.TotalSortOrderAfterPairsFree ?? 0;
				case Category.Types.IceDance:
					return segmentType == Segment.Types.Short
						? teamRank.Team.TeamRankLegacy?.TotalSortOrderAfterIceDanceShort ?? 0
						: teamRank.Team.TeamRankLegacy?.TotalSortOrderAfterIceDanceFree ?? 0;
				case Category.Types.NotSelected:
				case Category.Types.OneFootSkating:
				case Category.Types.SynchronizedSkating:
				default:
					break;
			}
			return 0;
		}

		private void SetTotalRankAndSortOrder()
		{
			// The previous segment of the same type in the event; when there is none, both
			// "without current" values are set to 0.
			var previousSegment = _segment.ParentCategory.ParentEvent.GetPreviousSegmentSameType(_segment);

			foreach (var teamRank in _teamRanks)
			{
				// Teams without a legacy record keep their default rank fields and sort order.
				if (teamRank.Team.TeamRankLegacy == null) continue;

				if (previousSegment != null)
				{
					teamRank.TotalRankWithoutCurrent = GetPreviousTeamRank(teamRank, previousSegment);
					teamRank.TotalSortOrderWithoutCurrent = GetPreviousTeamSortOrder(teamRank, previousSegment);
				}
				else
				{
					teamRank.TotalRankWithoutCurrent = 0;
					teamRank.TotalSortOrderWithoutCurrent = 0;
				}

				// The totals come straight from the legacy record; the points accumulated in
				// FillRanking do not affect them.
				teamRank.TotalRank = teamRank.Team.TeamRankLegacy.TotalRank;
				teamRank.FinalReached = teamRank.Team.TeamRankLegacy.FinalReached;
				teamRank.TotalSortOrder = teamRank.Team.TeamRankLegacy.TotalSortOrder;
			}
		}
	}
}
