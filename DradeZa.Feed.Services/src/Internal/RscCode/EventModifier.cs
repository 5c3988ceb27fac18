/*
 * Edits a ten-character slice of a shared NewRscCode made of five consecutive fields: highest
 * class, class count, combination counter, age group and event modifier. Set cuts its input into
 * those widths and writes each field, and Value reads them back, padding each with '-' to its
 * width. Previous, Next, Parent and Children each build new wrappers over the same NewRscCode, so
 * a change made through any one of them shows in all of them.
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class EventModifier : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public EventModifier(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new EventCategory(_rscCode);

        public IRsCodePartition Next => new Phase(_rscCode);

        public IRsCodePartition Parent => new Event(_rscCode);

        public IList<IRsCodePartition> Children => new List<IRsCodePartition>
        {
            new Classification(_rscCode),
            new Age(_rscCode),
            new Group(_rscCode)
        };

        public void Set(string rsCodePartition)
        {
            // Null passes this check, and SplitTo then yields five nulls, so all five fields are
            // cleared.
            if (rsCodePartition?.Length > 10)
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));

            // The widths are 2+2+1+3+2 = 10, so "1234567890" sets HighestClass "12", ClassCount
            // "34", CombinationCounter "5", AgeGroup "678" and EventModifier "90". A non-null
            // input shorter than 10 characters throws inside SplitTo before FillTo runs, so no
            // field changes.
            rsCodePartition.SplitTo(RscLevel.HighestClass, RscLevel.ClassCount,
                    RscLevel.CombinationCounter, RscLevel.Age, RscLevel.EventModifier)
                .FillTo(s => _rscCode.HighestClass = s,
                    s => _rscCode.ClassCount = s,
                    s => _rscCode.CombinationCounter = s,
                    s => _rscCode.AgeGroup = s,
                    s => _rscCode.EventModifier = s);
        }

        public string Value => _rscCode.HighestClass.Pad(RscLevel.HighestClass)
                    + _rscCode.ClassCount.Pad(RscLevel.ClassCount)
                    + _rscCode.CombinationCounter.Pad(RscLevel.CombinationCounter)
                    + _rscCode.AgeGroup.Pad(RscLevel.Age)
                    + _rscCode.EventModifier.Pad(RscLevel.EventModifier);

        /// <summary>
        /// False only when all five fields pad to the ten-dash placeholder, for example when every
        /// field is null or empty.
        /// </summary>
        public bool HasValue => !string.Empty.PadLevels(RscLevel.HighestClass, RscLevel.ClassCount,
            RscLevel.CombinationCounter, RscLevel.Age, RscLevel.EventModifier).Equals(Value);

        public RsCodePartition Type => RsCodePartition.EventModifier;

        public override string ToString() => $"{Type}: {Value}";
    }
}
