/*
 * Wraps the two-character EventModifier field of a shared NewRscCode. This is the last segment of
 * the EventModifier partition, so a write here also changes that partition's Value.
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class Group : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public Group(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new Age(_rscCode);
        public IRsCodePartition Next => new Phase(_rscCode);
        public IRsCodePartition Parent => new EventModifier(_rscCode);
        public IList<IRsCodePartition> Children => null;

        public void Set(string rsCodePartition)
        {
            if (rsCodePartition?.Length > 2)
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));

            // Null or empty reads back as "--", and a single character such as "7" reads back as
            // "7-".
            _rscCode.EventModifier = rsCodePartition;
        }

        public string Value => _rscCode.EventModifier.Pad(RscLevel.EventModifier);

        public bool HasValue => !string.Empty.Pad(RscLevel.EventModifier).Equals(Value);

        public RsCodePartition Type => RsCodePartition.Group;

        public override string ToString() => $"{Type}: {Value}";
    }
}
