/*
 * Splits a segment's participants into warmup group sizes, using a maximum group size chosen by
 * category type, level and segment kind. The base split gives groups that differ by at most one
 * participant, with the larger groups last. For pairs at ISU championships, the last two groups
 * are then raised toward the maximum, and the places they gain are taken from the earlier groups.
 */
using System;

using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Calculation.Calculator.TimeSchedule
{
    public class WarmupGroupCalc : IWarmupGroupCalc
    {
        public int[] CreateWarmupGroupsFor(int participantCount, Segment segment)
        {
            // Empty input yields no groups, which also keeps the divisions below from running with
            // zero participants.
            if (participantCount <= 0 || segment == null)
            {
                return Array.Empty<int>();
            }

            var maxParticipantsInWarmupGroup = GetMaxParticipantsInWarmupGroup(segment);

            // This and the increment below compute a rounded-up group count, for example 13
            // participants with a maximum of 5 give 2 full groups plus a remainder of 3, so 3
            // groups.
            var overflowParticipantsCount = participantCount % maxParticipantsInWarmupGroup;
            var warmupGroupCount = participantCount / maxParticipantsInWarmupGroup;
            if (overflowParticipantsCount > 0)
            {
                warmupGroupCount++;
            }

            // The remainder is now recomputed against the group count, so the spread is even: 13
            // over 3 groups gives base size 4 with 1 extra.
            overflowParticipantsCount = participantCount % warmupGroupCount;

            var retval = new int[warmupGroupCount];
            // Filling from the last index means the extra participants land in the later groups,
            // giving 4, 4, 5 in the example.
            for (var n = warmupGroupCount - 1; n >= 0; n--)
            {
                retval[n] = participantCount / warmupGroupCount;
                if (overflowParticipantsCount > 0)
                {
                    retval[n]++;
                    overflowParticipantsCount--;
                }
            }

            var category = segment.ParentCategory;
            var competitionEvent = category.ParentEvent;

            if (category.Type != Category.Types.Pairs ||
                !competitionEvent.CompetitionSetting.IsIsuChampionship())
            {
                return retval;
            }

            var movedParticipants = 0;

            // The last two groups are filled up to the maximum.
            for (var n = 0; n < 2; n++)
            {
                var lastGroupIndex = retval.Length;
                // With two or fewer groups nothing moves, and each of the last two groups gains at
                // most one place.
                if (retval.Length > 2 && retval[lastGroupIndex - 1 - n] < maxParticipantsInWarmupGroup)
                {
                    retval[lastGroupIndex - 1 - n]++;
                    movedParticipants++;
                }
            }


            // The moved participants are taken from the first groups.
            for (var n = 0; n < movedParticipants; n++)
            {
                // Places are taken in turn from the groups before the last two, so 4, 4, 5 with a
                // maximum of 5 becomes 3, 5, 5.
                retval[n % (retval.Length - 2)]--;
            }

            return retval;

        }

        /// <summary>
        /// Category types not listed here fall back to a maximum of 6.
        /// </summary>
        private static int GetMaxParticipantsInWarmupGroup(Segment segment)
        {
            var category = segment.ParentCategory;

            switch (category.Type)
            {
                case Category.Types.Junior:
                    return 4;
                case Category.Types.Seniors:
                    return 5;
                case Category.Types.Ladies:
                case Category.Types.Men:
                    return category.IsNoviceCategory() ? 8 : 6;
                case Category.Types.Pairs:
                    return segment.IsFreeSegment() ? 5 : 6;
                case Category.Types.Dance:
                    return category.Level switch
                    {
                        Category.Levels.Pre => 8,
                        Category.Levels.Bronze => segment.IsShortSegment() ? 8 : 6,
                        _ => 6
                    };
                default:
                    return 6;
            }
        }
    }
}
