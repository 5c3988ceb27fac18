/*
 * Assigns each active entry of a category a draw group, and in later seasons a draw group number
 * and subgroup, from the entries sorted by world rank with unranked entries last.
 * CalculateDrawGroups sorts and filters once, then picks a season path. The older path either
 * applies operator-set group sizes or moves the ranked top half into later groups and splits them
 * by warm-up group sizes. The newer path walks the warm-up group sizes directly. Both
 * warm-up-based paths get their sizes from a calculator made and disposed through
 * WarmupGroupCalcFactory, and every result is written onto the Entry objects themselves.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Calculation.Calculator;

public class DrawGroupCalc : IDrawGroupCalc
{
    /// <summary>
    /// Must be set before CalculateDrawGroups reaches a warm-up-based path; each use creates a
    /// calculator and hands it back to the factory's Dispose right after reading the group sizes.
    /// </summary>
    public IWarmupGroupCalcFactory WarmupGroupCalcFactory { get; set; }

    public void CalculateDrawGroups(Category category)
    {
        // Sorting comes before filtering and OrderBy is stable, so entries with equal ranks keep
        // their order from category.Entries; missing or zero ranks sort as 10000, after the ranked
        // entries.
        var activeEntries = category.Entries
            .OrderBy(entry => GetWorldRank(entry, category))
            .Where(x => x.Status == EntryStatus.Active)
            .ToList();
        // With no active entries nothing is assigned, and earlier draw fields on the entries stay
        // as they were.
        if (activeEntries.Count <= 0)
            return;
        // Seasons up to and including 2021/22 use the earlier/later split; all later seasons
        // use warm-up-based subgroups.
        if (category.ParentEvent.CompetitionSetting.Season <= Season.Season2122)
            CreateDrawGroups(category, activeEntries);
        else
            CreateDrawGroups2223(category, activeEntries);
    }

    private void CreateDrawGroups(Category category, IList<Entry> activeEntries)
    {
        var laterGroup = new List<Entry>();
        // half is the count divided by two and rounded up: 7 entries give floor(3.5) = 3, then 4
        // because the count is odd; 8 entries give 4.
        var half = Convert.ToInt32(decimal.Floor(activeEntries.Count / 2m));
        if (activeEntries.Count % 2 != 0)
            half++;
        // Any positive operator-set size replaces the automatic split entirely, and half then goes
        // unused.
        if (category.LastGroupToSkate > 0 || category.SecondLastGroupToSkate > 0 || category.RemainingSkaters > 0)
        {
            SetDrawGroupFromOperator(activeEntries, category, category.LastGroupToSkate,
                category.SecondLastGroupToSkate, category.RemainingSkaters);
            return;
        }

        // Order matters: SplitLaterGroup only refines the entries that
        // DivideIntoEarlierAndLaterGroup collected into laterGroup.
        DivideIntoEarlierAndLaterGroup(activeEntries, laterGroup, category, half);
        SplitLaterGroup(category, activeEntries, laterGroup);
    }

    /// <summary>
    /// Creates the draw groups for the new season (2022/2023)
    /// </summary>
    private void CreateDrawGroups2223(Category category, IReadOnlyCollection<Entry> activeEntries)
    {
        var warmupCalc = WarmupGroupCalcFactory.Create();
        var segment = category.GetFirstSegment();
        // The sizes are reversed, so group 1, which takes the best-ranked entries, gets the size
        // from the end of the calculator's array.
        var numberOfGroups =
            warmupCalc.CreateWarmupGroupsFor(activeEntries.Count, segment).Reverse().ToArray();
        WarmupGroupCalcFactory.Dispose(warmupCalc);
        var index = 0;
        // skipped counts the groups passed since the last ranked entry that did not tie with its
        // predecessor, and such an entry resets it. groupNumber - skipped is therefore that
        // entry's group number, or 1 before any such entry.
        var skipped = 0;
        var previousSubGroup = Part.None;
        int? previousWorldRank = null;
        for (var groupNumber = 1; groupNumber <= numberOfGroups.Length; groupNumber++)
        {
            var groupSize = numberOfGroups[groupNumber - 1];
            // topSection is half the group size rounded up: a group of 5 gives 3 and a group of 6
            // gives 3. Those first positions become SkaterLaterPart and the rest
            // SkatingEarlierPart.
            var topSection = groupSize % 2 == 0
                ? groupSize / 2
                : groupSize / 2 + 1;
            for (var i = 0; i < groupSize; i++)
            {
                // index keeps counting past the end of the list, so when the sizes add up to more
                // than the entry count the extra places are skipped.
                if (activeEntries.Count > 0 && index < activeEntries.Count)
                {
                    var entry = activeEntries.ElementAt(index);
                    entry.DrawGroup = DrawGroup.DrawGroup;

                    var worldRank = entry.Competitor.Statistic?.GetWorldRank(category.Level);
                    // A ranked entry tied with the previous ranked one keeps that entry's group
                    // number, even across a boundary. If group 2 ends with skipped at 1 after an
                    // untied entry, a tie opening group 3 gets 3 - 1 = 2.
                    if (worldRank > 0 && previousWorldRank > 0 && previousWorldRank == worldRank)
                        entry.DrawGroupNumber = groupNumber - skipped;
                    else if (worldRank is not > 0)
                    {
                        // Unranked entries come last, so all of them get the group number of the
                        // last untied ranked entry and the Part value after its subgroup. If that
                        // subgroup was SkatingEarlierPart, they take the next number and
                        // SkaterLaterPart instead. With no ranked entry at all, every entry gets
                        // number 1 and the value after None.
                        entry.DrawGroupNumber = groupNumber - skipped;
                        if (previousSubGroup != Part.SkatingEarlierPart)
                            entry.DrawSubGroup = previousSubGroup + 1;
                        else
                        {
                            entry.DrawGroupNumber += 1;
                            entry.DrawSubGroup = Part.SkaterLaterPart;
                        }
                    }
                    else
                    {
                        // A ranked entry without a tie takes its own group's number and restarts
                        // the skipped count.
                        entry.DrawGroupNumber = groupNumber;
                        skipped = 0;
                    }

                    if (worldRank > 0)
                    {
                        // A tie copies the previous subgroup, so equal ranks stay on the same side
                        // of the split.
                        if (previousWorldRank != null && previousWorldRank == worldRank)
                        {
                            entry.DrawSubGroup = previousSubGroup;
                        }
                        else
                        {
                            entry.DrawSubGroup = i < topSection ? Part.SkaterLaterPart : Part.SkatingEarlierPart;
                        }

                        // Only ranked entries update this state, so unranked entries never
                        // influence one another.
                        previousSubGroup = entry.DrawSubGroup;
                        previousWorldRank = worldRank;
                    }
                }

                index++;
            }

            skipped++;
        }
    }

    private static void DivideIntoEarlierAndLaterGroup(IEnumerable<Entry> activeEntries, ICollection<Entry> laterGroup,
        Category category, int half)
    {
        // notFullSize turns false once laterGroup holds half the entries or an unranked entry
        // appears, and it never turns back, so laterGroup is always a leading run of
        // activeEntries.
        var notFullSize = true;
        var hasUnRankedGroup = false;
        foreach (var entry in activeEntries)
        {
            entry.DrawGroupNumber = 0;
            entry.DrawSubGroup = Part.None;
            if (notFullSize)
            {
                // A rank of zero counts as unranked here, as in the branch below.
                if (entry.Competitor.Statistic?.GetWorldRank(category.Level) > 0)
                {
                    // LaterGroupRemaining is provisional; SplitLaterGroup overwrites it for the
                    // leading entries.
                    entry.DrawGroup = DrawGroup.LaterGroupRemaining;
                    laterGroup.Add(entry);
                }
                else
                {
                    hasUnRankedGroup = true;
                    entry.DrawGroup = DrawGroup.EarlierGroupNotRanked;
                }
            }
            else
            {
                entry.DrawGroup = entry.Competitor.Statistic?.GetWorldRank(category.Level) > 0
                    ? DrawGroup.EarlierGroupRanked
                    : DrawGroup.EarlierGroupNotRanked;
            }

            // With 7 entries (half 4) and 5 ranked, the first 4 go to laterGroup, the 5th becomes
            // EarlierGroupRanked and the last 2 EarlierGroupNotRanked. With only 2 ranked,
            // laterGroup stops at 2.
            if (laterGroup.Count >= half || hasUnRankedGroup)
                notFullSize = false;
        }
    }

    private static int GetWorldRank(Entry entry, Category category)
    {
        var worldRank = entry?.Competitor?.Statistic?.GetWorldRank(category.Level) ?? 0;
        // Missing or zero ranks map to 10000 so they sort after any real rank.
        return worldRank != 0 ? worldRank : 10000;
    }

    /// <summary>
    /// Groups are assigned by position in the sorted list. Counts 6, 6 and 2 give LaterGroup to
    /// indices 0–5, SecondLaterGroup to 6–11, LaterGroupRemaining to 12–13 and EarlierGroupRanked
    /// from 14 on. An unranked entry gets EarlierGroupNotRanked wherever it stands, but it still
    /// uses up its position.
    /// </summary>
    private static void SetDrawGroupFromOperator(IEnumerable<Entry> activeEntries, Category category,
        int laterGroupCount, int secondLaterGroupCount, int remainingSkaterCount)
    {
        var index = 0;
        foreach (var entry in activeEntries)
        {
            entry.DrawGroupNumber = 0;
            entry.DrawSubGroup = Part.None;
            if (entry.Status == EntryStatus.EntryWithdrawn)
            {
                entry.DrawGroup = DrawGroup.Withdrawn;
            }
            else
            {
                if (index < laterGroupCount && entry.Competitor?.Statistic?.GetWorldRank(category.Level) > 0)
                {
                    entry.DrawGroup = DrawGroup.LaterGroup;
                }
                else if (index >= laterGroupCount && index < laterGroupCount + secondLaterGroupCount &&
                         entry.Competitor?.Statistic?.GetWorldRank(category.Level) > 0)
                {
                    entry.DrawGroup = DrawGroup.SecondLaterGroup;
                }
                else if (index >= laterGroupCount + secondLaterGroupCount &&
                         index < laterGroupCount + secondLaterGroupCount + remainingSkaterCount &&
                         entry.Competitor?.Statistic?.GetWorldRank(category.Level) > 0)
                {
                    entry.DrawGroup = DrawGroup.LaterGroupRemaining;
                }
                else if (index >= laterGroupCount + secondLaterGroupCount + remainingSkaterCount &&
                         entry.Competitor?.Statistic?.GetWorldRank(category.Level) > 0)
                {
                    entry.DrawGroup = DrawGroup.EarlierGroupRanked;
                }
                else
                {
                    entry.DrawGroup = DrawGroup.EarlierGroupNotRanked;
                }
            }

            index++;
        }
    }

    /// <summary>
    /// Fills the last warm-up size with LaterGroup, the second-last with SecondLaterGroup, then
    /// uses LaterGroupRemaining. A group closes only when it is full and the next rank differs from
    /// the previous one, so tied entries stay together.
    /// </summary>
    private void SplitLaterGroup(Category category, IList<Entry> activeEntries, ICollection<Entry> laterGroup)
    {
        var warmupCalc = WarmupGroupCalcFactory.Create();
        var segment = category.GetFirstSegment();
        var numberOfGroups = warmupCalc.CreateWarmupGroupsFor(activeEntries.Count, segment);
        WarmupGroupCalcFactory.Dispose(warmupCalc);
        var index = numberOfGroups.Length;
        var count = 0;
        var drawGroup = DrawGroup.LaterGroup;
        var matched = 0;
        // Starts at 0, which no ranked entry matches, so the first entry is never treated as a
        // tie.
        int? previousWorldRank = 0;
        foreach (var entry in laterGroup)
        {
            if (matched >= numberOfGroups[index - count - 1] && previousWorldRank != entry.Competitor.Statistic
                    ?.GetWorldRank(category.Level))
            {
                count++;
                matched = 0;
                // A fourth group is never opened: the loop stops, and the rest keep
                // LaterGroupRemaining from DivideIntoEarlierAndLaterGroup.
                if (count == 1)
                    drawGroup = DrawGroup.SecondLaterGroup;
                else if (count == 2)
                    drawGroup = DrawGroup.LaterGroupRemaining;
                else
                    break;
            }

            // Each tie takes one place from the next group's size in the array, so the entries a
            // tie holds back shrink the group after it. The missing-entry pass below reads this
            // changed array.
            if (previousWorldRank == entry.Competitor.Statistic?.GetWorldRank(category.Level))
                numberOfGroups[index - count - 2]--;
            entry.DrawGroup = drawGroup;
            previousWorldRank = entry.Competitor.Statistic?.GetWorldRank(category.Level) ?? previousWorldRank;
            matched++;
        }

        // Missing entries
        var remainingCount = laterGroup.Count;
        if (remainingCount <= 0)
            return;
        // Checks the last two sizes against the later group's count. For 8 entries and sizes
        // ending 6, 6, the first check leaves 2 and the second falls short by 4, so
        // activeEntries[8] to [11] become LaterGroupRemaining. For 4 entries and a last size of 6,
        // indices 4 and 5 are marked, then marked again, because remainingCount is not reduced
        // after a shortfall.
        for (var i = 0; i < 2; i++)
        {
            var iNewIndex = index - i - 1;
            if (iNewIndex < 0)
                continue;
            var currentGroup = numberOfGroups[iNewIndex];
            var nextRemaining = remainingCount - currentGroup;
            int additionalItems;
            if (nextRemaining > 0)
                remainingCount = nextRemaining;
            else
                for (additionalItems = 0;
                     additionalItems < Math.Abs(nextRemaining);
                     additionalItems++)
                {
                    // Because laterGroup is a leading run of activeEntries, laterGroup.Count + n
                    // points at the n-th entry after it.
                    var missedIndex = laterGroup.Count + additionalItems;
                    // A shortfall that reaches past the end of the list is not assigned.
                    if (missedIndex >= 0 && missedIndex < activeEntries.Count)
                        activeEntries[missedIndex].DrawGroup = DrawGroup.LaterGroupRemaining;
                }
        }
    }
}
