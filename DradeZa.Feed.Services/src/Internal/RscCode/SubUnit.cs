/*
 * Wraps the two-character Ss field of a shared NewRscCode, the last segment of EventUnit, with
 * Unit before it and nothing after it. The Subunit field is reached through Unit instead.
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class SubUnit : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public SubUnit(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new Unit(_rscCode);

        public IRsCodePartition Next => null;

        public IRsCodePartition Parent => new EventUnit(_rscCode);

        public IList<IRsCodePartition> Children => null;

        public void Set(string rsCodePartition)
        {
            if (rsCodePartition?.Length > 2)
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));

            // Null or empty reads back as "--", for which HasValue is false.
            _rscCode.Ss = rsCodePartition;
        }

        public string Value => _rscCode.Ss.Pad(RscLevel.Ss);

        public bool HasValue => !string.Empty.Pad(RscLevel.Ss).Equals(Value);

        public RsCodePartition Type => RsCodePartition.SubUnit;

        public override string ToString() => $"{Type}: {Value}";
    }
}
