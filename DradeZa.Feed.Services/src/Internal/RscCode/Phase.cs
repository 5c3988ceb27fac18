/*
 * Wraps the four-character Phase field of a shared NewRscCode. It sits between Event and EventUnit
 * in the Previous/Next chain and has no parent or children.
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class Phase : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public Phase(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new Event(_rscCode);

        public IRsCodePartition Next => new EventUnit(_rscCode);

        public IRsCodePartition Parent => null;

        public IList<IRsCodePartition> Children => null;

        public void Set(string rsCodePartition)
        {
            if (rsCodePartition?.Length > 4)
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));

            // The value is stored as given. Value pads it with '-' to four characters, so "Q1"
            // reads as "Q1--", and null reads as "----", for which HasValue is false.
            _rscCode.Phase = rsCodePartition;
        }

        public string Value => _rscCode.Phase.Pad(RscLevel.Phase);

        public bool HasValue => !string.Empty.Pad(RscLevel.Phase).Equals(Value);

        public RsCodePartition Type => RsCodePartition.Phase;

        public override string ToString() => $"{Type}: {Value}";
    }
}
