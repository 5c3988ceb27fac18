/*
 * Edits six characters of a shared NewRscCode made of Unit (4) and Subunit (2). It sits under
 * EventUnit, between Phase and SubUnit.
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class Unit : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public Unit(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new Phase(_rscCode);

        public IRsCodePartition Next => new SubUnit(_rscCode);

        public IRsCodePartition Parent => new EventUnit(_rscCode);

        public IList<IRsCodePartition> Children => null;

        public void Set(string rsCodePartition)
        {
            if (rsCodePartition?.Length > 6)
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));

            // "123456" is split into Unit "1234" and Subunit "56". Null clears both fields, and a
            // shorter non-null input throws from SplitTo before either field changes.
            rsCodePartition.SplitTo(RscLevel.Unit, RscLevel.Subunit).
                FillTo(s => _rscCode.Unit = s,
                    s => _rscCode.Subunit = s);
        }

        public string Value => _rscCode.Unit.Pad(RscLevel.Unit) + _rscCode.Subunit.Pad(RscLevel.Subunit);

        /// <summary>
        /// False only when both fields pad to six dashes.
        /// </summary>
        public bool HasValue => !string.Empty.PadLevels(RscLevel.Unit, RscLevel.Subunit).Equals(Value);

        public RsCodePartition Type => RsCodePartition.Unit;

        public override string ToString() => $"{Type}: {Value}";
    }
}
