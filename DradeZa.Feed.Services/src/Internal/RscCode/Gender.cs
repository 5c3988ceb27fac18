/*
 * Reads and writes the one-character Gender field of a shared NewRscCode. It has no parent and no
 * children, and it sits between Discipline and Event in the Previous/Next chain.
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class Gender : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public Gender(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new Discipline(_rscCode);
        public IRsCodePartition Next => new Event(_rscCode);
        public IRsCodePartition Parent => null;
        public IList<IRsCodePartition> Children => null;


        public void Set(string rsCodePartition)
        {
            if (rsCodePartition?.Length > 1)
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));

            // The value is stored unpadded. Value pads null or empty to "-", which makes HasValue
            // false.
            _rscCode.Gender = rsCodePartition;
        }

        public string Value => _rscCode.Gender.Pad(RscLevel.Gender);

        public bool HasValue => !string.Empty.Pad(RscLevel.Gender).Equals(Value);

        public RsCodePartition Type => RsCodePartition.Gender;

        public override string ToString() => $"{Type}: {Value}";
    }
}
