namespace MelbeVex.Infrastructure.BasicComponents
{
    /// <summary>
    /// Compares each rank until the end of one 
    /// if the existing ranks are all equal then the longer list is greater
    /// Ex 1
    /// x = 2,4
    /// y = 2,5,1
    /// result = 1 (x is lower Rank)
    /// </summary>
    public class TieRankComparer<T> : IComparer<KeyValuePair<T, IList<int>>>
    {
        private int _index;

        public int Compare(KeyValuePair<T, IList<int>> x, KeyValuePair<T, IList<int>> y)
        {
            int index;
            _index = 0;
            while (true)
            {
                index = _index++;
                if (x.Value.Count <= index || y.Value.Count <= index)
                    break;

                var rankX = x.Value[index];
                var rankY = y.Value[index];
                if (rankX.Equals(rankY))
                    continue;

                return rankY.CompareTo(rankX);
            }

            // When all shared positions are equal, the longer list compares as greater. With x =
            // 2,4 and y = 2,4,1, the result is 1.
            if (x.Value.Count > index)
                return 1;

            if (y.Value.Count > index)
                return -1;

            return 0;
        }
    }
}
