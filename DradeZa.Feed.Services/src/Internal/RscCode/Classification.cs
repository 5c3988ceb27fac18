/*
 * Treats the highest-class, class-count and combination-counter fields of a shared NewRscCode as
 * one composite partition. Set splits one string across the three fields, and Value joins the
 * three padded fields back in the same order. Children lists exactly the pieces this partition
 * covers.
 */
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class Classification : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public Classification(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new EventCategory(_rscCode);
        public IRsCodePartition Next => new Age(_rscCode);
        public IRsCodePartition Parent => new EventModifier(_rscCode);
        public IList<IRsCodePartition> Children => new List<IRsCodePartition> { new HighestClass(_rscCode), new ClassCount(_rscCode), new CombinationCounter(_rscCode) };

        public void Set(string rsCodePartition)
        {
            // The five-character cap applies to the whole composite. SplitTo then divides the
            // string using the three levels, and FillTo hands the parts to the setters in the
            // order listed.
            if (rsCodePartition?.Length > 5)
            {
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));
            }
            var split = rsCodePartition.SplitTo(RscLevel.HighestClass, RscLevel.ClassCount, RscLevel.CombinationCounter);
            split.FillTo(s => _rscCode.HighestClass = s, s => _rscCode.ClassCount = s, s => _rscCode.CombinationCounter = s);
        }

        public string Value => _rscCode.HighestClass.Pad(RscLevel.HighestClass)
                               + _rscCode.ClassCount.Pad(RscLevel.ClassCount)
                               + _rscCode.CombinationCounter.Pad(RscLevel.CombinationCounter);
        public bool HasValue => !string.Empty.PadLevels(RscLevel.HighestClass, RscLevel.ClassCount, RscLevel.CombinationCounter).Equals(Value);
        public RsCodePartition Type => RsCodePartition.Classification;

        public override string ToString()
        {
            return Type + ": " + Value;
        }
    }
}
