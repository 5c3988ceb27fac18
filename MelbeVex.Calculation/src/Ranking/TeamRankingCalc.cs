/*
 * Builds team standings for a competition event by gathering each team's per-segment ranks and
 * turning their team points into ordered, tie-broken team ranks. Calculate and
 * CalculateQualification first record the event and create empty ranks for every accredited team.
 * FillRanking then adds the segment results, totals the points, sorts the teams and gives them
 * rank numbers. Each team has two parallel TeamRank objects: the returned list totals TeamPoints,
 * and the internal list totals InternalTeamPoints and feeds the qualification calculation, whose
 * FinalReached flags are copied back. Ties on points are broken by CanBreakTie, which compares the
 * best two and then the best three segment results and records how the tie was decided in each
 * rank's TieBreakInformation.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Ranking;

    /// <summary>
    /// SegmentRankingCalcFactory and TeamQualification must be set before either public method is
    /// called. The constructor segment is the segment whose points are left out of the "without
    /// current" totals, and whose type decides which segment results CanBreakTie compares.
    /// </summary>
    public class TeamRankingCalc(Segment segment) : ITeamRankingCalc
    {
        private readonly Segment _segment = segment;
        /// <summary>
        /// Set at the start of each public call; every private step reads the event and its
        /// settings from it.
        /// </summary>
        private CompetitionEvent _competitionEvent;
        private IList<TeamRank> _internalTeamRanks; // teamRank without considering team allowed to participate
        /// <summary>
        /// Replaced by a newly sorted list in each FillRanking pass, so after a calculation it is
        /// in final sort order.
        /// </summary>
        private IList<TeamRank> _teamRanks;
        public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }
        public ITeamQualification TeamQualification { get; set; }

        /// <summary>
        /// Runs the qualification (short) pass first and then adds the free segments, so the
        /// returned totals include both rounds.
        /// </summary>
        public IEnumerable<TeamRank> Calculate()
        {
            _competitionEvent = _segment.ParentCategory.ParentEvent;
            CreateEmptyTeamRanks();
            CalculateFinalRound();
            return _teamRanks;
        }

        /// <summary>
        /// Uses short segments only, so TotalTeamPoints and QualificationTotalTeamPoints end up
        /// with the same value here.
        /// </summary>
        public IEnumerable<TeamRank> CalculateQualification()
        {
            _competitionEvent = _segment.ParentCategory.ParentEvent;
            CreateEmptyTeamRanks();
            CalculateQualificationRound();
            return _teamRanks;
        }

        /// <summary>
        /// Returns true when two teams with equal points can be told apart. A missing predecessor
        /// (the first team) always counts as broken. When withCurrent is false, this segment's
        /// result is dropped from both sides so the comparison matches the
        /// TotalTeamPointsWithoutCurrent totals.
        /// </summary>
        private bool CanBreakTie(TeamRank current, TeamRank last, bool withCurrent = true)
        {
            if (last == null)
            {
                return true;
            }

            Segment.Types segmentType = _segment.SegmentType;
            // The lists are limited to short or free segments depending on this segment's type,
            // and are sorted best first.
            List<SegmentRank> currentSegmentsRanks = GetSegmentRanks(current, last, segmentType, out List<SegmentRank> lastSegmentRanks);

            // If all segments types are short --> check short segments
            if (currentSegmentsRanks.Count(rank => rank.CompetitorResult.CompletedSuccessfully() || rank.CompetitorResult.HasIrm()) == 0)
            {
                if (lastSegmentRanks.Count(rank => rank.CompetitorResult.CompletedSuccessfully() || rank.CompetitorResult.HasIrm()) == 0 &&
                    _segment.IsFreeSegment())
                {
                    // skip short segments check
                    segmentType = Segment.Types.Free;
                    // When neither team has a finished or IRM result of the chosen kind and this
                    // is a free segment, both lists are rebuilt from the free segments.
                    currentSegmentsRanks = GetSegmentRanks(current, last, segmentType, out lastSegmentRanks);
                }
            }

            //If all segment types are free --> check free segments
            if (currentSegmentsRanks.Count(rank => rank.CompetitorResult.CompletedSuccessfully() || rank.CompetitorResult.HasIrm()) == 1)
            {
                if (lastSegmentRanks.Count(rank => rank.CompetitorResult.CompletedSuccessfully() || rank.CompetitorResult.HasIrm()) == 1 &&
                    _segment.IsFreeSegment())
                {
                    // If the all segment types are free and there is only one result in the free segment and the teampoints differ or both skaters
                    // has IRM then break tie
                    if (currentSegmentsRanks[0].TeamPoints != lastSegmentRanks[0].TeamPoints ||
                        (currentSegmentsRanks[0].CompetitorResult.HasIrm() && lastSegmentRanks[0].CompetitorResult.HasIrm()))
                    {
                        // With exactly one counted result per side, differing first-entry team
                        // points or an IRM on both decide the tie only for seasons before
                        // Season1617; later seasons return false here without going on to the
                        // segment sums.
                        return _competitionEvent.CompetitionSetting.Season < Season.Season1617;
                    }
                }
            }

            // Only the first result of this segment is removed from each list; any other entries
            // for the same segment are left to CheckForSegments, which keeps one per segment.
            if (!withCurrent)
            {
                SegmentRank currentSegmentRanks = currentSegmentsRanks.FirstOrDefault(x => x.Segment.Equals(_segment));

                if (currentSegmentRanks != null)
                {
                    currentSegmentsRanks.Remove(currentSegmentRanks);
                }

                SegmentRank lastSegmentRank = lastSegmentRanks.FirstOrDefault(x => x.Segment.Equals(_segment));

                if (lastSegmentRank != null)
                {
                    lastSegmentRanks.Remove(lastSegmentRank);
                }
            }

            // Tries the best two segments first; only when their team points and scores are both
            // level does it move on to three.
            if (CheckForSegments(currentSegmentsRanks, lastSegmentRanks, current, last, 2, out bool canBreakTie))
            {
                return canBreakTie;
            }

            // The three-segment check must succeed and must also have set canBreakTie; if it
            // reports no difference, the tie stands.
            return CheckForSegments(currentSegmentsRanks, lastSegmentRanks, current, last, 3, out canBreakTie) && canBreakTie;
        }

        private static List<SegmentRank> GetSegmentRanks(TeamRank current, TeamRank last, Segment.Types segmentType,
            out List<SegmentRank> lastSegmentRanks)
        {
            switch (segmentType)
            {
                case Segment.Types.Free:
                case Segment.Types.FreeShortLongMix:
                case Segment.Types.ShortFrLongFr:
                    return GetSegmentRanks(current, last, out lastSegmentRanks, false);

                case Segment.Types.Short:
                    return GetSegmentRanks(current, last, out lastSegmentRanks, true);
                // Segment types that are neither short nor free yield two empty lists, so the sum
                // checks compare zero against zero.
                default:
                    lastSegmentRanks = new List<SegmentRank>();
                    return new List<SegmentRank>();
            }
        }

        private static List<SegmentRank> GetSegmentRanks(TeamRank current, TeamRank last, out List<SegmentRank> lastSegmentRanks,
            bool isShort)
        {
            List<SegmentRank> currentSegmentRanks = GetSegmentRanksFrom(current, isShort);
            lastSegmentRanks = GetSegmentRanksFrom(last, isShort);

            return currentSegmentRanks;
        }

        /// <summary>
        /// Orders by team points and then total score, both descending. For example, results of 8
        /// points/60.5, 10/55.0 and 8/62.1 become 10/55.0, 8/62.1, 8/60.5.
        /// </summary>
        private static List<SegmentRank> GetSegmentRanksFrom(TeamRank teamRank, bool isShort)
        {
            return teamRank.GetAllSegmentRanks().Where(x => isShort ? x.Segment.IsShortSegment() : x.Segment.IsFreeSegment()).OrderByDescending(x => x.TeamPoints).ThenByDescending(x => x.TotalScore).ToList();
        }

        /// <summary>
        /// Sums team points, then total scores, over each team's best numberSegmentsToCheckout
        /// distinct segments. The return value tells whether a difference was found, and
        /// canBreakTie carries the result. It also fills the TieBreakInformation of both ranks for
        /// display.
        /// </summary>
        private static bool CheckForSegments(IEnumerable<SegmentRank> currentSegmentsRanks, IEnumerable<SegmentRank> lastSegmentRanks, TeamRank current, TeamRank last, int numberSegmentsToCheckout, out bool canBreakTie)
        {
            Dictionary<Segment, SegmentRank> temp = [];

            // Keeps only the first rank per segment. Because the input is sorted best first, this
            // is the best result of that segment.
            foreach (SegmentRank segmentRank in currentSegmentsRanks.Where(segmentRank => !temp.ContainsKey(segmentRank.Segment)))
            {
                temp.Add(segmentRank.Segment, segmentRank);
            }

            List<SegmentRank> currentShortSegmentsRank = temp.Values.ToList();

            temp = [];

            foreach (SegmentRank segmentRank in lastSegmentRanks.Where(segmentRank => !temp.ContainsKey(segmentRank.Segment)))
            {
                temp.Add(segmentRank.Segment, segmentRank);
            }

            List<SegmentRank> lastShortSegmentsRank = temp.Values.ToList();

            TieBreakInformation currentInfo = current.TieBreakInformation;
            canBreakTie = false;
            int currentShortSegmentsToCheck = numberSegmentsToCheckout, lastShortSegmentsToCheck = numberSegmentsToCheckout;

            // If fewer segments with results than requested
            if (currentShortSegmentsRank.Count <= currentShortSegmentsToCheck - 1)
            {
                canBreakTie = true;
                currentShortSegmentsToCheck = currentShortSegmentsRank.Count;
            }

            if (lastShortSegmentsRank.Count <= lastShortSegmentsToCheck - 1)
            {
                canBreakTie = true;
                lastShortSegmentsToCheck = lastShortSegmentsRank.Count;
            }

            // Check the segments
            int currentSumTeamPoints = 0;
            decimal currentSumTotalScore = 0;

            for (int i = 0; i < currentShortSegmentsToCheck; i++)
            {
                currentSumTeamPoints += currentShortSegmentsRank[i].TeamPoints;
                currentSumTotalScore += currentShortSegmentsRank[i].TotalScore;

                // Each category type is recorded once, from its best segment. Entries stay from
                // earlier calls on the same TieBreakInformation object.
                if (!currentInfo.TieBreakCategories.ContainsKey(currentShortSegmentsRank[i].Segment.ParentCategory.Type))
                {
                    currentInfo.TieBreakCategories.Add(currentShortSegmentsRank[i].Segment.ParentCategory.Type, new TieBreakCategoryInformation(currentShortSegmentsRank[i].TeamPoints, currentShortSegmentsRank[i].TotalScore));
                }
            }

            int lastSumTeamPoints = 0;
            decimal lastSumTotalScore = 0;

            for (int i = 0; i < lastShortSegmentsToCheck; i++)
            {
                lastSumTeamPoints += lastShortSegmentsRank[i].TeamPoints;
                lastSumTotalScore += lastShortSegmentsRank[i].TotalScore;

                if (!last.TieBreakInformation.TieBreakCategories.ContainsKey(lastShortSegmentsRank[i].Segment.ParentCategory.Type))
                {
                    last.TieBreakInformation.TieBreakCategories.Add(lastShortSegmentsRank[i].Segment.ParentCategory.Type, new TieBreakCategoryInformation(lastShortSegmentsRank[i].TeamPoints, lastShortSegmentsRank[i].TotalScore));
                }
            }

            // If the sum is different then break tie
            if (currentSumTeamPoints != lastSumTeamPoints)
            {
                currentInfo.TieBreakTeamPoints = currentSumTeamPoints;
                last.TieBreakInformation.TieBreakTeamPoints = lastSumTeamPoints;

                currentInfo.TeamPointsBreakTie = true;
                last.TieBreakInformation.TeamPointsBreakTie = true;

                canBreakTie = true;
                return canBreakTie;
            }

            // Set the information
            currentInfo.TieBreakSegmentScoresNeeded = true;
            currentInfo.TieBreakSegmentsScore = currentSumTotalScore;
            currentInfo.TieBreakTeamPoints = currentSumTeamPoints;

            last.TieBreakInformation.TieBreakSegmentScoresNeeded = true;
            last.TieBreakInformation.TieBreakSegmentsScore = lastSumTotalScore;
            last.TieBreakInformation.TieBreakTeamPoints = lastSumTeamPoints;

            foreach (TieBreakCategoryInformation tieBreakCategoryInformation in currentInfo.TieBreakCategories.Values)
            {
                tieBreakCategoryInformation.SegmentScoreNeededForTieBreak = true;
            }

            foreach (TieBreakCategoryInformation tieBreakCategoryInformation in last.TieBreakInformation.TieBreakCategories.Values)
            {
                tieBreakCategoryInformation.SegmentScoreNeededForTieBreak = true;
            }

            // If the sum is different then break tie
            if (currentSumTotalScore == lastSumTotalScore)
            {
                return false;
            }

            currentInfo.SegmentScoresBreakTie = true;
            last.TieBreakInformation.SegmentScoresBreakTie = true;
            canBreakTie = true;
            return canBreakTie;
        }

        /// <summary>
        /// Two separate TeamRank objects per team let the public and internal totals build up
        /// independently. A team without accreditation gets no rank, and its segment results are
        /// skipped.
        /// </summary>
        private void CreateEmptyTeamRanks()
        {
            IDictionary<Team, Accreditation> teamAccreditations = _competitionEvent.CompetitionSetting.TeamAccreditations;
            _teamRanks = new List<TeamRank>();
            _internalTeamRanks = new List<TeamRank>();
            foreach (KeyValuePair<Team, Accreditation> kvp in teamAccreditations)
            {
                _teamRanks.Add(new TeamRank {Team = kvp.Key});
                _internalTeamRanks.Add(new TeamRank {Team = kvp.Key});
            }
        }

        private void CalculateQualificationRound()
        {
            // Collects the short segments of every category in the event, not only this segment's
            // category.
            List<Segment> shortSegments = _competitionEvent.Categories.SelectMany(segment => segment.Segments)
                .Where(segment => segment.IsShortSegment()).ToList();

            FillRanking(shortSegments);

            // Must run after FillRanking, because the qualification uses the internal totals and
            // order that FillRanking has just set.
            CalculateQualificationFlag(_competitionEvent);

            foreach (TeamRank teamRank in _teamRanks)
            {
                TeamRank internalTeamRank = _internalTeamRanks.FirstOrDefault(rank => rank.Team.Equals(teamRank.Team));

                if (internalTeamRank != null)
                {
                    // Only active or event-selected entries take FinalReached from the internal
                    // rank; other entries keep the value they already have.
                    if (teamRank.EntryStatus == EntryStatus.Active || teamRank.EntryStatus == EntryStatus.EventSelectedTeam)
                    {
                        teamRank.FinalReached = internalTeamRank.FinalReached;
                    }
                }
            }
        }

        private void CalculateFinalRound()
        {
            CalculateQualificationRound();
            IEnumerable<Segment> freeSegments = _competitionEvent.Categories.SelectMany(segment => segment.Segments)
                .Where(segment => segment.IsFreeSegment());

            // Totals are not reset between passes, so free-segment points are added to the
            // short-segment points from the qualification pass. SegmentRanksUsed also keeps both
            // passes' entries.
            FillRanking(freeSegments, true);
        }

        private void FillRanking(IEnumerable<Segment> segments, bool isFinalRound = false)
        {
            // One ranking calculator serves every segment in the pass and is handed back to the
            // factory after the totals are built.
            ISegmentRankingCalc segmentRankingCalc = SegmentRankingCalcFactory.Create();

            foreach (Segment segment in segments)
            {
                IEnumerable<SegmentRank> ranks = segmentRankingCalc.CalculateRank(segment);
                foreach (SegmentRank sr in ranks)
                {
                    // A competitor that is not a Team becomes null, finds no rank, and is ignored.
                    var team = sr.Competitor as Team;

                    TeamRank teamRank = _teamRanks.FirstOrDefault(teamRankTemp => teamRankTemp.Team.Equals(team));

                    if (teamRank != null)
                    {
                        // If the indexer returns an empty list, a new list holding the rank is
                        // stored through the setter. Otherwise the rank is appended to the
                        // returned list.
                        IList<SegmentRank> segmentRankDictionaryTeam = teamRank[segment];
                        if (segmentRankDictionaryTeam.Count == 0)
                        {
                            teamRank[segment] = new List<SegmentRank> { sr };
                        }
                        else
                        {
                            segmentRankDictionaryTeam.Add(sr);
                        }
                    }

                    TeamRank internalTeamRank = _internalTeamRanks.FirstOrDefault(teamRankTemp => teamRankTemp.Team.Equals(team));

                    if (internalTeamRank != null)
                    {
                        IList<SegmentRank> internalSegmentRankDictionaryTeam = internalTeamRank[segment];
                        if (internalSegmentRankDictionaryTeam.Count == 0)
                        {
                            internalTeamRank[segment] = new List<SegmentRank> { sr };
                        }
                        else
                        {
                            internalSegmentRankDictionaryTeam.Add(sr);
                        }
                    }
                }
            }

            CompetitionSetting competitionSetting = _competitionEvent.CompetitionSetting;
            // From Season1718 on, youth competitions count only each team's three best segment
            // results; all other cases count every result.
            var isHighestSegmentCount = competitionSetting.Season >= Season.Season1718 && competitionSetting.IsYouthCompetition();
            var max = isHighestSegmentCount ? 3 : int.MaxValue;

            foreach (TeamRank teamRank in _teamRanks)
            {
                // The short pass reads short segments and the final pass reads free segments, so
                // each pass totals only its own round.
                List<SegmentRank> segmentRanksSortedByTeamPoints = GetSegmentRanksFrom(teamRank, !isFinalRound);
                var segmentRankCount = 1;

                // The predicate reads the counter as it is increased in the loop body, so at most
                // max results, taken best first, are processed.
                foreach (SegmentRank segmentRank in segmentRanksSortedByTeamPoints.Where(segmentRank => segmentRankCount <= max))
                {
                    teamRank.SegmentRanksUsed.Add(segmentRank);
                    // Only active performances add TeamPoints, but every processed result still
                    // goes into SegmentRanksUsed and the qualification total.
                    if (segmentRank.Status == PerformanceStatus.Active)
                    {
                        teamRank.TotalTeamPoints += segmentRank.TeamPoints;

                        if (!segmentRank.Segment.Equals(_segment))
                        {
                            teamRank.TotalTeamPointsWithoutCurrent += segmentRank.TeamPoints;
                        }
                    }

                    // A team IRM in the final pass clears both totals, including points carried
                    // over from the short pass. Later results in the loop can add points again.
                    if (segmentRank.CompetitorResult != null && segmentRank.CompetitorResult.HasTeamIrm(_competitionEvent.IsTeamCompetition) && isFinalRound)
                    {
                        teamRank.TotalTeamPoints = 0;
                        teamRank.TotalTeamPointsWithoutCurrent = 0;
                    }

                    // Short results reach this line only in the short pass, so the qualification
                    // total is not changed by the final pass.
                    if (segmentRank.Segment.IsShortSegment())
                    {
                        teamRank.QualificationTotalTeamPoints += segmentRank.TeamPoints;
                    }

                    segmentRankCount++;
                }
            }

            // Same loop for the internal ranks, but it uses InternalTeamPoints and also counts
            // results whose entry has an IRM.
            foreach (TeamRank teamRank in _internalTeamRanks)
            {
                List<SegmentRank> segmentRanksSortedByTeamPoints = GetSegmentRanksFrom(teamRank, !isFinalRound);
                var segmentRankCount = 1;

                foreach (SegmentRank segmentRank in segmentRanksSortedByTeamPoints.Where(segmentRank => segmentRankCount <= max))
                {
                    teamRank.SegmentRanksUsed.Add(segmentRank);

                    if (segmentRank.Status == PerformanceStatus.Active ||
                        (segmentRank.CompetitorResult != null && segmentRank.CompetitorResult.Entry.HasIrm()))
                    {
                        teamRank.TotalTeamPoints += segmentRank.InternalTeamPoints;

                        if (!segmentRank.Segment.Equals(_segment))
                        {
                            teamRank.TotalTeamPointsWithoutCurrent += segmentRank.InternalTeamPoints;
                        }
                    }

                    if (segmentRank.CompetitorResult != null && segmentRank.CompetitorResult.HasTeamIrm(_competitionEvent.IsTeamCompetition) && isFinalRound)
                    {
                        teamRank.TotalTeamPoints = 0;
                        teamRank.TotalTeamPointsWithoutCurrent = 0;
                    }

                    if (segmentRank.Segment.IsShortSegment())
                    {
                        teamRank.QualificationTotalTeamPoints += segmentRank.InternalTeamPoints;
                    }

                    segmentRankCount++;
                }
            }

            // Released before sorting; the tie-break steps after this point only read the segment
            // ranks already stored.
            SegmentRankingCalcFactory.Dispose(segmentRankingCalc);

            // Ranks on the totals without the current segment first. The tie details this writes
            // are replaced when SetTotalRankAndSortOrder gives each rank a fresh
            // TieBreakInformation.
            OrderByPreviousTeamPoints(_teamRanks, isFinalRound);
            _teamRanks = SetTotalRankAndSortOrder(_teamRanks, isFinalRound);

            OrderByPreviousTeamPoints(_internalTeamRanks, isFinalRound);
            _internalTeamRanks = SetTotalRankAndSortOrder(_internalTeamRanks, isFinalRound);
        }

        /// <summary>
        /// Sets rank and sort order without the current segment on a sorted copy; the list it is
        /// given keeps its order. Example: totals 20, 18, 18 (tie unbroken), 15 give ranks 1, 2, 2,
        /// 4 and sort orders 1, 2, 3, 4.
        /// </summary>
        private void OrderByPreviousTeamPoints(IEnumerable<TeamRank> teamRanks, bool isFinalRound)
        {
            List<TeamRank> ranks = teamRanks.OrderBy(detail => detail, new TeamRanksComparer(_segment, false)).ToList();
            var sortOrder = 1;
            TeamRank lastRank = null;
            foreach (TeamRank rank in ranks)
            {
                // Teams with rank 0 still take a sort order, but they never become lastRank, so
                // the next team is compared with the last ranked one.
                if ((rank.EntryStatus == EntryStatus.EventSelectedTeam && isFinalRound) || rank.TotalTeamPointsWithoutCurrent <= 0)
                {
                    rank.TotalRankWithoutCurrent = 0;
                }
                else
                {
                    // When lastRank is null the null-conditional gives null, which differs from
                    // any total, so the first ranked team always gets rank 1.
                    if (lastRank?.TotalTeamPointsWithoutCurrent != rank.TotalTeamPointsWithoutCurrent || CanBreakTie(rank, lastRank, false))
                    {
                        rank.TotalRankWithoutCurrent = sortOrder;
                        lastRank = rank;
                    }
                    else
                    {
                        rank.TotalRankWithoutCurrent = lastRank.TotalRankWithoutCurrent;
                    }
                }

                rank.TotalSortOrderWithoutCurrent = sortOrder;
                sortOrder++;
            }
        }

        /// <summary>
        /// Returns a new list sorted with the current segment included; the caller stores it as the
        /// team ranking.
        /// </summary>
        private IList<TeamRank> SetTotalRankAndSortOrder(IEnumerable<TeamRank> teamRanks, bool isFinalRound)
        {
            IList<TeamRank> ranks = teamRanks.OrderBy(detail => detail, new TeamRanksComparer(_segment, true)).ToList();
            var sortOrder = 1;
            TeamRank lastRank = null;
            foreach (TeamRank rank in ranks)
            {
                // A fresh TieBreakInformation is created when the rank's turn comes, before
                // CanBreakTie writes into it. This clears details from earlier passes.
                rank.TieBreakInformation = new TieBreakInformation();

                if (rank.EntryStatus == EntryStatus.EventSelectedTeam && isFinalRound)
                {
                    rank.TotalRank = 0;
                }
                else if (rank.TotalTeamPoints <= 0)
                {
                    rank.TotalRank = 0;
                }
                else
                {
                    // On equal points a successful tie-break marks both teams as decided by
                    // tie-break rules; on unequal points these flags stay at their defaults.
                    if (lastRank?.TotalTeamPoints != rank.TotalTeamPoints || CanBreakTie(rank, lastRank))
                    {
                        if (lastRank?.TotalTeamPoints == rank.TotalTeamPoints)
                        {
                            lastRank.TieBreakInformation.TieBreakRulesAreUsed = true;
                            rank.TieBreakInformation.TieBreakRulesAreUsed = true;
                        }

                        rank.TotalRank = sortOrder;
                        lastRank = rank;
                    }
                    else
                    {
                        // A tie that cannot be broken clears the flag on both teams, and the later
                        // team shares the earlier team's rank.
                        lastRank.TieBreakInformation.TieBreakRulesAreUsed = false;

                        rank.TieBreakInformation.TieBreakRulesAreUsed = false;
                        rank.TotalRank = lastRank.TotalRank;
                    }
                }

                rank.TotalSortOrder = sortOrder;
                sortOrder++;
            }

            return ranks;
        }

        /// <summary>
        /// The internal ranks are passed in. SetProperties has to come before Calculate.
        /// </summary>
        private void CalculateQualificationFlag(CompetitionEvent competitionEvent)
        {
            // From Season1617 on, the qualification waits until every qualification segment of the
            // team event has finished; earlier seasons compute it every time.
            if (!competitionEvent.AllQualificationSegmentsInTeamEventFinished() && competitionEvent.CompetitionSetting.Season >= Season.Season1617)
            {
                return;
            }

            TeamQualification.SetProperties(_segment, _internalTeamRanks);
            TeamQualification.Calculate();
        }
    }
