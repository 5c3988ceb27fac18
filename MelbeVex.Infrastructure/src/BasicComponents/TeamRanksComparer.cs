/*
 * Orders team ranks in a team competition relative to one current segment. For each team, Compare
 * builds its segment ranks of the same kind as the current segment (short or free), sorted by team
 * points and then total score. It then runs a chain of tie-breaks. Non-active teams are ordered by
 * NOC code, and teams whose top short entry still needs to run are ordered by start number. After
 * that come team point totals, with or without the current segment, then the sums of the best two
 * and then the best three segment results. Most point comparisons call last.CompareTo(current), so
 * higher points sort first.
 */
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.BasicComponents
{
    /// <summary>
    /// A TeamRanksComparer compares team ranks.
    /// </summary>
    public class TeamRanksComparer : IComparer<TeamRank>
    {
        private readonly Segment _currentSegment;
        /// <summary>
        /// When false, totals exclude the current segment, and its segment rank is removed from
        /// both lists before the best-two and best-three tie-breaks.
        /// </summary>
        private readonly bool _withCurrent;

        public TeamRanksComparer(Segment currentSegment, bool withCurrent = true)
        {
            _currentSegment = currentSegment;
            _withCurrent = withCurrent;
        }

        public int Compare(TeamRank current, TeamRank last)
        {
            if (current == null && last == null)
                return 0;

            if (current == null)
                return -1;

            if (last == null)
                return 1;

            // Both lists are filtered to segments of the current segment's kind; lastSegmentRanks
            // is filled through the out parameter.
            var currentSegmentsRanks = GetSegmentRanks(current, last, out var lastSegmentRanks, _currentSegment.IsShortSegment());
            // Two non-active teams with the same entry status and both NOC codes set are
            // ordered only by NOC code (invariant culture). Points are never consulted for them.
            if (current.EntryStatus != EntryStatus.Active && last.EntryStatus != EntryStatus.Active
                && current.EntryStatus == last.EntryStatus
                && !string.IsNullOrEmpty(current.Team.GetNocCode()) && !string.IsNullOrEmpty(last.Team.GetNocCode()))
                return string.Compare(current.Team.GetNocCode(), last.Team.GetNocCode(), StringComparison.InvariantCulture);

            // Index 0 means the current segment is the team's best entry in the sorted list. If no
            // entry exists, FirstOrDefault gives null and IndexOf returns -1.
            var firstCurrent = currentSegmentsRanks.FirstOrDefault(x => x.Segment.Equals(_currentSegment));
            var firstLast = lastSegmentRanks.FirstOrDefault(x => x.Segment.Equals(_currentSegment));
            var index1First = currentSegmentsRanks.IndexOf(firstCurrent);
            var index2First = lastSegmentRanks.IndexOf(firstLast);
            if (_currentSegment.IsShortSegment() && index1First == 0 && index2First == 0
                && firstCurrent?.CompetitorResult.NeedsToRun() == true && firstLast?.CompetitorResult.NeedsToRun() == true)
                return firstCurrent.CompetitorResult.StartNumber.CompareTo(firstLast.CompetitorResult.StartNumber);

            // If the current segment is free and neither team has a free segment rank, the lists
            // are rebuilt from short segments so the later tie-breaks still have data.
            if (_currentSegment.IsFreeSegment() && !currentSegmentsRanks.Any() && !lastSegmentRanks.Any())
                currentSegmentsRanks = GetSegmentRanks(current, last, out lastSegmentRanks, true);

            // The lookups are repeated because the lists may have just been replaced.
            firstCurrent = currentSegmentsRanks.FirstOrDefault(x => x.Segment.Equals(_currentSegment));
            firstLast = lastSegmentRanks.FirstOrDefault(x => x.Segment.Equals(_currentSegment));
            index1First = currentSegmentsRanks.IndexOf(firstCurrent);
            index2First = lastSegmentRanks.IndexOf(firstLast);
            // are we deciding a free skating?
            if (_currentSegment.IsFreeSegment() && firstLast != null && firstCurrent != null 
                && index1First == 0 && index2First == 0 && current.TotalTeamPoints == last.TotalTeamPoints)
                return firstLast.TeamPoints.CompareTo(firstCurrent.TeamPoints);

            if (!_withCurrent)
            {
                // Example: current has 18 and last has 20 without the current segment, so
                // 20.CompareTo(18) = 1 and current sorts after last.
                if (current.TotalTeamPointsWithoutCurrent != last.TotalTeamPointsWithoutCurrent)
                    return last.TotalTeamPointsWithoutCurrent.CompareTo(current.TotalTeamPointsWithoutCurrent);

                // The lists came from ToList, so removing the entry affects only these
                // comparisons. The best-two and best-three sums then ignore the current segment.
                var removeX = currentSegmentsRanks.FirstOrDefault(x => x.Segment.Equals(_currentSegment));
                if (removeX != null)
                    currentSegmentsRanks.Remove(removeX);

                var removeY = lastSegmentRanks.FirstOrDefault(x => x.Segment.Equals(_currentSegment));
                if (removeY != null)
                    lastSegmentRanks.Remove(removeY);
            }
            else
            {
                if (current.TotalTeamPoints != last.TotalTeamPoints)
                {
                    // A team with zero points that reached the final sorts ahead of a team that
                    // did not.
                    if (current.TotalTeamPoints == 0 && current.FinalReached && !last.FinalReached)
                        return -1;

                    // >0 for Descending order
                    if (last.TotalTeamPoints != 0)
                        return last.TotalTeamPoints.CompareTo(current.TotalTeamPoints);

                    // This is reached only when last has zero points. A team that missed the final
                    // sorts after a zero-point finalist; otherwise descending points decide.
                    if (!current.FinalReached && last.FinalReached)
                        return 1;
                    return last.TotalTeamPoints.CompareTo(current.TotalTeamPoints);
                }
            }
            
            // The best two segments are tried before the best three, and each step returns only
            // when it finds a difference.
            if (CompareSegmentRanks(currentSegmentsRanks, lastSegmentRanks, 2, out var compareTo))
                return compareTo;

            if (CompareSegmentRanks(currentSegmentsRanks, lastSegmentRanks, 3, out compareTo))
                return compareTo;

            // A result of 0 leaves the two teams tied.
            return 0;
        }

        private static bool CompareSegmentRanks(IEnumerable<SegmentRank> currentSegmentsRanks, IEnumerable<SegmentRank> lastSegmentRanks, int numberSegmentsToCheck, out int compareTo)
        {
            // Keeps the first rank seen for each segment and drops duplicates of the same segment.
            var temp = new Dictionary<Segment, SegmentRank>();
            foreach (var segmentRank in currentSegmentsRanks.Where(segmentRank => !temp.ContainsKey(segmentRank.Segment)))
            {
                temp.Add(segmentRank.Segment, segmentRank);
            }
            var current = temp.Values.ToList();

            temp = new Dictionary<Segment, SegmentRank>();
            foreach (var segmentRank in lastSegmentRanks.Where(segmentRank => !temp.ContainsKey(segmentRank.Segment)))
            {
                temp.Add(segmentRank.Segment, segmentRank);
            }
            var last = temp.Values.ToList();

            compareTo = 0;
            var numberSegmentsToCheckCurrent = numberSegmentsToCheck;
            var numberSegmentsToCheckLast = numberSegmentsToCheck;
            // If fewer segments exist than requested, the sum covers all of them. Example: 3
            // requested with 2 present gives 2 <= 2, so 2 are summed.
            if (current.Count <= numberSegmentsToCheckCurrent - 1)
            {
                compareTo = 0;
                numberSegmentsToCheckCurrent = current.Count;
            }

            if (last.Count <= numberSegmentsToCheckLast - 1)
            {
                compareTo = 0;
                numberSegmentsToCheckLast = last.Count;
            }

            var currentTeamPoints = 0;
            decimal currentTotalScore = 0;
            for (var i = 0; i < numberSegmentsToCheckCurrent; ++i)
            {
                currentTeamPoints += current[i].TeamPoints;
                currentTotalScore += current[i].TotalScore;
            }

            var lastTeamPoints = 0;
            decimal lastTotalScore = 0;
            for (var i = 0; i < numberSegmentsToCheckLast; ++i)
            {
                lastTeamPoints += last[i].TeamPoints;
                lastTotalScore += last[i].TotalScore;
            }

            // Team points decide first, and total score breaks only a team-point tie. Returning
            // false signals a full tie so the caller moves to the next step.
            if (currentTeamPoints != lastTeamPoints)
            {
                compareTo = lastTeamPoints.CompareTo(currentTeamPoints);
                return true;
            }

            if (currentTotalScore == lastTotalScore)
                return false;

            compareTo = lastTotalScore.CompareTo(currentTotalScore);
            return true;
        }

        /// <summary>
        /// Both lists are sorted by team points and then total score, both descending, so index 0
        /// is each team's best segment of the requested kind.
        /// </summary>
        private static List<SegmentRank> GetSegmentRanks(TeamRank current, TeamRank last, out List<SegmentRank> lastSegmentRanks, bool isShort)
        {
            var currentSegmentsRanks = current.GetAllSegmentRanks().Where(x =>
                {
                    return isShort ? x.Segment.IsShortSegment() : x.Segment.IsFreeSegment();
                }).OrderByDescending(x => x.TeamPoints).ThenByDescending(x => x.TotalScore).ToList();

            lastSegmentRanks = last.GetAllSegmentRanks().Where(x =>
                {
                    return isShort ? x.Segment.IsShortSegment() : x.Segment.IsFreeSegment();
                }).OrderByDescending(x => x.TeamPoints).ThenByDescending(x => x.TotalScore).ToList();

            return currentSegmentsRanks;
        }
    }
}
