/*
 * Orders officials for output: nulls first, then by a fixed rank per function, then within one
 * function by judge id for technical controllers and by ordinal last name for everyone else.
 */
namespace MelbeVex.Welvitor.Builder
{
    using System;
    using System.Collections.Generic;
    using Schema;
    using Infrastructure.DomainModel.Competition;

    public class OfficialsComparer : IComparer<OfficialInSegment>
    {
        public int Compare(OfficialInSegment x, OfficialInSegment y)
        {
            if (x is null)
            {
                return y is null ? 0 : -1;
            }

            if (y is null)
            {
                return 1;
            }

            if (x.Function != y.Function)
            {
                // Ranks come from the table, not from the enum values, so Referee (0) sorts before
                // TechnicalSpecialist (2); a function missing from the table makes the indexer
                // throw.
                return WelvitorSortedList[x.Function].CompareTo(WelvitorSortedList[y.Function]);
            }

            return CompareByDetail(x, y);
        }

        private static int CompareByDetail(OfficialInSegment x, OfficialInSegment y)
        {
            // Ordinal comparison is case-sensitive, so a last name starting with "Z" sorts before
            // one starting with "a".
            return x.Function != SegmentOfficialFunction.TechnicalController ? string.Compare(x.Person.LastName, y.Person.LastName, StringComparison.Ordinal) : x.JudgeId.CompareTo(y.JudgeId);
        }

        private static readonly SortedList<SegmentOfficialFunction, int> WelvitorSortedList = new SortedList<SegmentOfficialFunction, int>
        {
            { SegmentOfficialFunction.Referee, 0 },
            { SegmentOfficialFunction.AssistantTechnicalSpecialist, 1 },
            { SegmentOfficialFunction.TechnicalSpecialist, 2 },
            { SegmentOfficialFunction.Analyst, 3 },
            { SegmentOfficialFunction.TechnicalController, 4 },
            { SegmentOfficialFunction.TrackSide, 5 },
            { SegmentOfficialFunction.Other, 6 }
        };
    }
}
