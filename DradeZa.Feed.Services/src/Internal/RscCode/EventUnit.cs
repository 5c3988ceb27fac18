/*
 * Edits the eight-character tail of a shared NewRscCode: Unit (4), Subunit (2) and Ss (2). Set
 * cuts its input into these widths, Value joins them again padded with '-', and HasValue compares
 * the result with the eight-dash placeholder. It ends the Previous/Next chain and has Unit and
 * SubUnit as children over the same code.
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class EventUnit : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public EventUnit(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new Phase(_rscCode);
        public IRsCodePartition Next => null;
        public IRsCodePartition Parent => null;

        public IList<IRsCodePartition> Children => new List<IRsCodePartition>
        {
            new Unit(_rscCode),
            new SubUnit(_rscCode)
        };

        public void Set(string rsCodePartition)
        {
            // Null clears all three fields. A non-null input shorter than 8 characters throws from
            // SplitTo before any field changes.
            if (rsCodePartition?.Length > 8)
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));

            rsCodePartition.SplitTo(RscLevel.Unit, RscLevel.Subunit, RscLevel.Ss).
                FillTo(s => _rscCode.Unit = s,
                    s => _rscCode.Subunit = s,
                    s => _rscCode.Ss = s);
        }

        public string Value => _rscCode.Unit.Pad(RscLevel.Unit)
            + _rscCode.Subunit.Pad(RscLevel.Subunit)
            + _rscCode.Ss.Pad(RscLevel.Ss);

        public bool HasValue => !string.Empty.PadLevels(RscLevel.Unit, RscLevel.Subunit, RscLevel.Ss).Equals(Value);

        public RsCodePartition Type => RsCodePartition.EventUnit;

        public override string ToString() => $"{Type}: {Value}";
    }
}
