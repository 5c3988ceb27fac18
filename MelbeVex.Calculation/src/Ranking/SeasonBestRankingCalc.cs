/*
 * Ranks competitors by their season-best total, short and free scores, and gives each one an entry
 * order. One dictionary keyed by competitor holds a single SeasonBestRank per competitor, and
 * every pass writes into it. Each score pass sorts the competitors and stores a rank and a
 * position through a setter delegate. A final pass numbers entries by NOC sort code, gender and
 * name. A zero or missing score gets rank 0 but still gets a position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Calculation.Ranking
{
	public class SeasonBestRankingCalc : ISeasonBestRankingCalc
	{
		public IEnumerable<SeasonBestRank> Calculate(IEnumerable<Competitor> competitors)
		{
			var competitorEntries = new List<SeasonBestRank>();
			var competitorList = competitors.ToList();
			var competitorsSeasonBest = new Dictionary<Competitor, SeasonBestRank>();

			FillSeasonBestBy(GetSeasonBestTotal, competitorsSeasonBest, SetSeasonBestTotal, competitorList);
			FillSeasonBestBy(GetSeasonBestShort, competitorsSeasonBest, SetSeasonBestShort, competitorList);
			FillSeasonBestBy(GetSeasonBestFree, competitorsSeasonBest, SetSeasonBestFree, competitorList);
			FillEntryOrder(competitorList, competitorsSeasonBest);

			// competitorEntries is always empty, so the result holds just the dictionary's values.
			return competitorEntries.Concat(competitorsSeasonBest.Values.ToList()).ToList();
		}

		private static void FillEntryOrder(IEnumerable<Competitor> competitorList, 
			IDictionary<Competitor, SeasonBestRank> competitorsSeasonBest)
		{
			var orderedCompetitors = competitorList.OrderBy(competitor => competitor.GetNocSortCode()).ThenBy(competitor => competitor.Gender).ThenBy(competitor => competitor.GetName()).ToList();
			var i = 1;

			// A competitor listed twice keeps the later, higher order number, because both passes
			// reach the same entry.
			foreach (var seasonBestRank in orderedCompetitors.Select(competitor => GetSeasonBest_Rank(competitorsSeasonBest, competitor)))
			{
				seasonBestRank.EntryOrder = i++;
			}
		}

		private static void FillSeasonBestBy(Func<Competitor, decimal> getSeasonBest, IDictionary<Competitor, SeasonBestRank> competitorsSeasonBest, 
			Action<SeasonBestRank, int, int> setSeasonBestValues, IList<Competitor> competitors)
		{
			var orderedCompetitors = GetSortedCompetitors(getSeasonBest, competitors);

			// An empty list returns here without creating any entries.
			if (orderedCompetitors.Count <= 0) return;

			// i is the 1-based position in the sort, and j is the rank that equal scores share.
			// Scores 200, 180, 180, 150 give ranks 1, 2, 2, 4 at positions 1 to 4.
			var i = 0;
			var j = 0;
			decimal previousSeasonBest = 0;

			foreach (var competitor in orderedCompetitors)
			{
				var competitorEntry = GetSeasonBest_Rank(competitorsSeasonBest, competitor);

				i++;
				// A zero score leaves previousSeasonBest as it was, which is harmless because zeros are
				// always sorted after every positive score.
				if (getSeasonBest(competitor) == decimal.Zero)
				{
					j = 0;
				}
				else
				{
					// previousSeasonBest starts at 0, which never equals a positive score, so the
					// first scored competitor always gets rank 1.
					if (previousSeasonBest != getSeasonBest(competitor))
					{
						j = i;
					}
					previousSeasonBest = getSeasonBest(competitor);
				}
				setSeasonBestValues(competitorEntry, j, i);
			}
		}

		private static SeasonBestRank GetSeasonBest_Rank(IDictionary<Competitor, SeasonBestRank> competitorsInCategory, Competitor competitor)
		{
			SeasonBestRank seasonBest;
			if (!competitorsInCategory.ContainsKey(competitor))
			{
				// The entry is created on first use, so all four passes update the same object.
				// This depends on Competitor equality and hashing.
				seasonBest = new SeasonBestRank(competitor.Id);
				competitorsInCategory.Add(competitor, seasonBest);
			}
			else
			{
				seasonBest = competitorsInCategory[competitor];
			}
			return seasonBest;
		}

		private static decimal GetSeasonBestFree(Competitor competitor)
		{
			return competitor.Statistic?.SeasonBestFree ?? decimal.Zero;
		}

		private static decimal GetSeasonBestShort(Competitor competitor)
		{
			return competitor.Statistic?.SeasonBestShort ?? decimal.Zero;
		}

		private static decimal GetSeasonBestTotal(Competitor competitor)
		{
			return competitor.Statistic?.SeasonBestTotal ?? decimal.Zero;
		}

		private static IList<Competitor> GetSortedCompetitors(Func<Competitor, decimal> func, IList<Competitor> competitors)
		{
			// Scored competitors are sorted by descending score, with name breaking ties. A
			// negative value lands in neither list, so it gets no rank or position from this pass.
			var competitorsWithScore = competitors.Where(competitor => func(competitor) > decimal.Zero).OrderByDescending(func)
                .ThenBy(competitor => competitor.GetName()).ToList();
			// Competitors without a score come last, ordered only by NOC sort code.
			var competitorsWithoutScore = competitors.Where(competitor => func(competitor) == decimal.Zero).OrderBy(competitor => competitor.GetNocSortCode()).ToList();

			return competitorsWithScore.Concat(competitorsWithoutScore).ToList();
		}

		private static void SetSeasonBestFree(SeasonBestRank seasonBestRank, int rank, int order)
		{
			seasonBestRank.SeasonBestRankFree = rank;
			seasonBestRank.SeasonBestOrderFree = order;
		}

		private static void SetSeasonBestShort(SeasonBestRank seasonBestRank, int rank, int order)
		{
			seasonBestRank.SeasonBestRankShort = rank;
			seasonBestRank.SeasonBestOrderShort = order;
		}

		private static void SetSeasonBestTotal(SeasonBestRank seasonBestRank, int rank, int order)
		{
			seasonBestRank.SeasonBestRankTotal = rank;
			seasonBestRank.SeasonBestOrderTotal = order;
		}
	}
}
