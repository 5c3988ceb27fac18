/*
 * Wraps the two-character HighestClass field of a shared NewRscCode, which is also the first
 * segment that EventModifier reads and writes. Its parent is Classification and its next partition
 * is ClassCount.
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class HighestClass : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public HighestClass(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new EventCategory(_rscCode);
        public IRsCodePartition Next => new ClassCount(_rscCode);
        public IRsCodePartition Parent => new Classification(_rscCode);
        public IList<IRsCodePartition> Children => null;

        public void Set(string rsCodePartition)
        {
            if (rsCodePartition?.Length > 2)
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));

            // The value is stored as given. Value pads it to two characters with '-', so "5" reads
            // as "5-", and null or empty reads as "--", for which HasValue is false.
            _rscCode.HighestClass = rsCodePartition;
        }

        public string Value => _rscCode.HighestClass.Pad(RscLevel.HighestClass);

        public bool HasValue => !string.Empty.Pad(RscLevel.HighestClass).Equals(Value);

        public RsCodePartition Type => RsCodePartition.HighestClass;

        public override string ToString() => $"{Type}: {Value}";
    }
}
