/*
 * Wraps the class-count field of a shared NewRscCode as a leaf partition after HighestClass and
 * before CombinationCounter, with Classification as its parent. Every navigation property builds a
 * new wrapper over the same record, so a write made through any wrapper is seen by all of them.
 */
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class ClassCount : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public ClassCount(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new HighestClass(_rscCode);
        public IRsCodePartition Next => new CombinationCounter(_rscCode);
        public IRsCodePartition Parent => new Classification(_rscCode);
        public IList<IRsCodePartition> Children => null;

        public void Set(string rsCodePartition)
        {
            // Allows at most two characters; null is accepted and stored.
            if (rsCodePartition?.Length > 2)
            {
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));
            }
            _rscCode.ClassCount = rsCodePartition;
        }

        public string Value => _rscCode.ClassCount.Pad(RscLevel.ClassCount);
        public bool HasValue => !string.Empty.Pad(RscLevel.ClassCount).Equals(Value);
        public RsCodePartition Type => RsCodePartition.ClassCount;

        public override string ToString()
        {
            return Type + ": " + Value;
        }
    }
}
