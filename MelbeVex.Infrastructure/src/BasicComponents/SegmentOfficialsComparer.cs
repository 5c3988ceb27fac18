/*
 * Orders officials within a segment by function, then by judge id, then by nation, and finally by
 * last and first name. The nation and name comparisons pass y before x, so those keys sort in
 * descending order. An official with no nation sorts before one that has a nation.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel;

namespace MelbeVex.Infrastructure.BasicComponents
{
    public class SegmentOfficialsComparer : IComparer<OfficialInSegment>
    {
        public int Compare(OfficialInSegment x, OfficialInSegment y)
        {
            if (x.Function != y.Function)
                return x.Function.CompareTo(y.Function);
            
            return CompareByNoc(x, y);
        }

        private static int CompareByName(OfficialInSegment x, OfficialInSegment y)
        {
            var strX = x.Person.LastName + @" " + x.Person.FirstName;
            var strY = y.Person.LastName + @" " + y.Person.FirstName;

            return string.Compare(strY, strX, StringComparison.CurrentCulture);
        }

        private static int CompareByNoc(OfficialInSegment x, OfficialInSegment y)
        {
            // Compare only reaches here when functions are equal, so a differing judge id always
            // decides at this step.
            if (x.JudgeId != y.JudgeId && x.Function == y.Function)
                return x.JudgeId.CompareTo(y.JudgeId);

            if (x.Person.Nation == null && y.Person.Nation == null)
                return 0;

            // A missing nation sorts before any present one.
            if (x.Person.Nation == null)
                return -1;

            if (y.Person.Nation == null)
                return 1;

            var strX = x.Person.Nation?.SortCode;
            var strY = y.Person.Nation?.SortCode;
            // Arguments are reversed, so SortCode values sort in descending order under the
            // current culture.
            if (!Equals(strX, strY))
                return string.Compare(strY, strX, StringComparison.CurrentCulture);

            return CompareByName(x, y);
        }
    }
}
